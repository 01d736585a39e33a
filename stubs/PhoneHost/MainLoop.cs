// The phone's main (UI) thread: one thread with one queue of work, timers and the animation ticker,
// as Android's main looper is for Xamarin.Forms. Everything the App does on "the main thread"
// (BeginInvokeOnMainThread, await continuations, RxApp.MainThreadScheduler, Device.StartTimer,
// animations) runs here, one item at a time.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace PhoneHost
{
    public sealed class MainLoop
    {
        readonly object gate = new object();
        readonly Queue<Action> queue = new Queue<Action>();
        readonly List<(long Due, TimeSpan Interval, Func<bool> Callback)> timers = new List<(long, TimeSpan, Func<bool>)>();
        readonly Stopwatch clock = Stopwatch.StartNew();
        readonly Thread thread;
        volatile bool stopped;

        /// <summary>Unhandled exceptions of work items (on a phone they would end the App).</summary>
        public event Action<Exception> Crashed;

        /// <summary>Runs at every turn of the loop (the phone checks its screen there).</summary>
        public Action AfterWork;

        public MainLoop()
        {
            Context = new MainThreadContext(this);
            thread = new Thread(Run) { Name = "main", IsBackground = true };
        }

        public SynchronizationContext Context { get; }
        public LoopTicker Ticker { get; } = new LoopTicker();
        public bool IsMainThread => Thread.CurrentThread == thread;
        public long Now => clock.ElapsedMilliseconds;

        public void Start() => thread.Start();

        public void Post(Action work)
        {
            lock (gate) { queue.Enqueue(work); Monitor.PulseAll(gate); }
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            lock (gate) { timers.Add((Now + (long)interval.TotalMilliseconds, interval, callback)); Monitor.PulseAll(gate); }
        }

        /// <summary>Runs <paramref name="work"/> on the main thread and waits for it (and its result).</summary>
        public T Invoke<T>(Func<T> work)
        {
            if (IsMainThread) return work();
            T result = default; Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() => { try { result = work(); } catch (Exception e) { error = e; } finally { done.Set(); } });
                done.Wait();
            }
            if (error != null) throw new InvalidOperationException(error.Message, error);
            return result;
        }

        public void Stop() { stopped = true; lock (gate) Monitor.PulseAll(gate); }

        /// <summary>
        /// Waits until the App is quiet: nothing queued and no animation running for <paramref name="quietMs"/>,
        /// at most <paramref name="maxMs"/>. Timers go on firing meanwhile, but a timer alone does not
        /// keep the App busy (only the work it posts does). Work waiting for the thread pool (a task's
        /// continuation that will post to the main thread, such as a command's end) counts as queued.
        /// </summary>
        public void WaitUntilQuiet(int quietMs, int maxMs)
        {
            var end = Now + maxMs;
            lock (gate)
            {
                lastActivity = Now;
                while (!stopped && Now < end)
                {
                    var idle = queue.Count == 0 && !busy && !Ticker.Running && ThreadPool.PendingWorkItemCount == 0;
                    if (idle && Now - lastActivity >= quietMs) return;
                    Monitor.Wait(gate, 10);
                }
            }
        }

        /// <summary>Lets the loop run for <paramref name="ms"/> milliseconds (timers fire meanwhile).</summary>
        public void Wait(int ms) => Thread.Sleep(Math.Max(0, ms));

        long lastActivity;
        bool busy;

        void Run()
        {
            SynchronizationContext.SetSynchronizationContext(Context);
            long nextTick = 0;
            while (!stopped)
            {
                Action work = null; Func<bool> timer = null; TimeSpan interval = default; var tick = false;
                lock (gate)
                {
                    var now = Now;
                    if (queue.Count > 0) work = queue.Dequeue();
                    else
                    {
                        var i = timers.FindIndex(t => t.Due <= now);
                        if (i >= 0) { (_, interval, timer) = timers[i]; timers.RemoveAt(i); }
                        else if (Ticker.Running && now >= nextTick) { tick = true; nextTick = now + 16; }
                        else
                        {
                            var wait = 50L;
                            foreach (var t in timers) wait = Math.Min(wait, t.Due - now);
                            if (Ticker.Running) wait = Math.Min(wait, nextTick - now);
                            Monitor.Wait(gate, (int)Math.Max(1, wait));
                            continue;
                        }
                    }
                    busy = true;
                    if (work != null || tick) lastActivity = now;
                }
                try
                {
                    if (work != null) work();
                    else if (timer != null) { if (timer()) StartTimer(interval, timer); }
                    else Ticker.Tick();
                    AfterWork?.Invoke();
                }
                catch (Exception e) { Crashed?.Invoke(e); }
                finally { lock (gate) { busy = false; if (work != null || tick) lastActivity = Now; Monitor.PulseAll(gate); } }
            }
        }

        sealed class MainThreadContext : SynchronizationContext
        {
            readonly MainLoop loop;
            public MainThreadContext(MainLoop loop) => this.loop = loop;
            public override void Post(SendOrPostCallback d, object state) => loop.Post(() => d(state));
            public override void Send(SendOrPostCallback d, object state) => loop.Invoke(() => { d(state); return 0; });
            public override SynchronizationContext CreateCopy() => this;
        }
    }

    /// <summary>Xamarin.Forms' animation ticker, driven by the main loop every 16 ms while animations run.</summary>
    public sealed class LoopTicker : Xamarin.Forms.Internals.Ticker
    {
        public bool Running { get; private set; }
        protected override void EnableTimer() => Running = true;
        protected override void DisableTimer() => Running = false;
        internal void Tick() => SendSignals();
    }
}
