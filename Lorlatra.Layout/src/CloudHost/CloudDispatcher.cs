/*
 * Periodically calls ICloudHost.Refresh from a System.Timers timer set to KEEP_ALIVE_TIMEOUT
 * milliseconds. In CloudHost, Refresh pings the version endpoint and so updates Status. Start and
 * Stop only switch the timer and do nothing when it is already in that state.
 */
using System.Threading.Tasks;
using System.Timers;

namespace Lorlatra.Layout.CloudHost
{
    public class CloudDispatcher
    {
        private Core.ICloudHost CloudHost { get; }
        private Timer KeepConnection { get; }
        public CloudDispatcher(Core.ICloudHost cloudHost)
        {
            CloudHost = cloudHost;
            KeepConnection = new Timer(Configuration.CloudConfiguration.KEEP_ALIVE_TIMEOUT);
            KeepConnection.Elapsed += Timer_Elapsed;
        }

        /// <summary>
        /// Raised on a thread-pool thread once per interval, since AutoReset keeps its default of
        /// true.
        /// </summary>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            CloudHost.Refresh();
        }

        public async Task Start()
        {
            if (!KeepConnection.Enabled)
            {
                KeepConnection.Start();
            }
        }
        public void Stop()
        {
            if (KeepConnection.Enabled)
            {
                KeepConnection.Stop();
            }
        }
    }
}
