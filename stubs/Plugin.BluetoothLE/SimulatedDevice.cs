// Stands in for a Bluetooth LE device that the radio stand-in finds (BoardRadio.cs): a connection, services
// of known characteristics, writes handed to the device's own logic, reads and notifications answered from
// it. Notifications come on another thread, as from a radio. Every write is kept, by characteristic, and a
// test may make the writes to a characteristic fail.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace Plugin.BluetoothLE
{
    public abstract class SimulatedDevice : IDevice
    {
        readonly BehaviorSubject<ConnectionStatus> status = new BehaviorSubject<ConnectionStatus>(ConnectionStatus.Disconnected);
        readonly Subject<CharacteristicGattResult> notifications = new Subject<CharacteristicGattResult>();
        readonly Dictionary<Guid, Guid[]> services = new Dictionary<Guid, Guid[]>();
        readonly List<(Guid Characteristic, byte[] Value)> written = new List<(Guid, byte[])>();
        readonly Dictionary<Guid, int> failing = new Dictionary<Guid, int>();

        protected SimulatedDevice(string name, Guid uuid = default)
        {
            Name = name;
            Uuid = uuid == Guid.Empty ? Guid.NewGuid() : uuid;
        }

        public string Name { get; }
        public Guid Uuid { get; }
        public int MtuSize => 23;
        public PairingStatus PairingStatus => PairingStatus.Unavailable;
        public ConnectionStatus Status => status.Value;
        public object NativeDevice => null;
        public DeviceFeatures Features => DeviceFeatures.None;

        public void Connect(ConnectionConfig config = null)
        {
            // When CanConnect is false nothing happens: the status stays Disconnected and
            // WhenConnectionFailed never emits, so a caller waiting for either sees no answer.
            if (CanConnect) status.OnNext(ConnectionStatus.Connected);
        }

        public void CancelConnection()
        {
            if (Status != ConnectionStatus.Disconnected) status.OnNext(ConnectionStatus.Disconnected);
        }

        public IObservable<ConnectionStatus> WhenStatusChanged() => status;
        public IObservable<BleException> WhenConnectionFailed() => Observable.Never<BleException>();
        /// <summary>
        /// Any size is granted at once, yet MtuSize stays 23 and WhenMtuChanged never emits.
        /// </summary>
        public IObservable<int> RequestMtu(int size) => Observable.Return(size);
        public IObservable<int> WhenMtuChanged() => Observable.Never<int>();
        public IObservable<string> WhenNameUpdated() => Observable.Never<string>();
        public IObservable<int> ReadRssi() => Observable.Return(-50);
        public IObservable<bool> PairingRequest(string pin = null) => Observable.Return(false);
        public IGattReliableWriteTransaction BeginReliableWriteTransaction() => throw new NotSupportedException();

        public IObservable<IGattService> GetKnownService(Guid serviceUuid) =>
            services.TryGetValue(serviceUuid, out var characteristics)
                ? Observable.Return<IGattService>(new Service(this, characteristics))
                : Observable.Empty<IGattService>();

        public IObservable<IGattService> DiscoverServices() =>
            services.Values.Select(characteristics => (IGattService)new Service(this, characteristics)).ToObservable();

        /// <summary>The values written to the characteristic, in order.</summary>
        public List<byte[]> Writes(Guid characteristic)
        {
            lock (written) return written.Where(w => w.Characteristic == characteristic).Select(w => w.Value).ToList();
        }

        /// <summary>The next writes to the characteristic fail (all of them unless counted).</summary>
        public void FailWrites(Guid characteristic, int count = int.MaxValue)
        {
            lock (failing) failing[characteristic] = count;
        }

        protected virtual bool CanConnect => true;

        protected void AddService(Guid service, params Guid[] characteristics) => services[service] = characteristics;

        /// <summary>The device's answer to a write: a notification to send on the characteristic, or null.</summary>
        protected abstract byte[] OnWrite(Guid characteristic, byte[] value);

        protected virtual byte[] OnRead(Guid characteristic) => throw new BleException("the characteristic can't be read");

        /// <summary>Sends the values as notifications of the characteristic, in order, after a short delay.</summary>
        protected void Notify(Guid characteristic, params byte[][] values) => Task.Run(async () =>
        {
            await Task.Delay(10);
            foreach (var value in values)
                notifications.OnNext(new CharacteristicGattResult(new Characteristic(this, characteristic), value));
        });

        IObservable<CharacteristicGattResult> Write(Characteristic characteristic, byte[] value) => Observable.Defer(() =>
        {
            // A write is recorded before the failure and connection checks, so Writes also lists
            // the writes that failed, and a counted failure is used up even while the device is
            // disconnected.
            lock (written) written.Add((characteristic.Uuid, value));
            lock (failing)
                if (failing.TryGetValue(characteristic.Uuid, out var count) && count > 0)
                {
                    failing[characteristic.Uuid] = count - 1;
                    return Observable.Throw<CharacteristicGattResult>(new BleException("write failed"));
                }
            if (Status != ConnectionStatus.Connected)
                return Observable.Throw<CharacteristicGattResult>(new BleException("not connected"));
            var answer = OnWrite(characteristic.Uuid, value);
            if (answer != null) Notify(characteristic.Uuid, answer);
            return Observable.Return(new CharacteristicGattResult(characteristic, value));
        });

        sealed class Service : IGattService
        {
            readonly SimulatedDevice device;
            readonly Guid[] characteristics;
            public Service(SimulatedDevice device, Guid[] characteristics) { this.device = device; this.characteristics = characteristics; }

            public IObservable<IGattCharacteristic> GetKnownCharacteristics(params Guid[] ids) =>
                ids.Where(characteristics.Contains).Select(id => (IGattCharacteristic)new Characteristic(device, id)).ToObservable();
        }

        sealed class Characteristic : IGattCharacteristic
        {
            readonly SimulatedDevice device;
            public Characteristic(SimulatedDevice device, Guid uuid) { this.device = device; Uuid = uuid; }
            public Guid Uuid { get; }
            /// <summary>
            /// Unlike a write, a read does not check that the device is connected.
            /// </summary>
            public IObservable<CharacteristicGattResult> Read() => Observable.Defer(() => Observable.Return(new CharacteristicGattResult(this, device.OnRead(Uuid))));
            public IObservable<CharacteristicGattResult> Write(byte[] value) => device.Write(this, value);
            public IObservable<CharacteristicGattResult> WriteWithoutResponse(byte[] value) => device.Write(this, value);
            /// <summary>
            /// Notifications reach WhenNotificationReceived whether or not this was called.
            /// </summary>
            public IObservable<CharacteristicGattResult> EnableNotifications(bool useIndicationsIfAvailable = false) =>
                Observable.Return(new CharacteristicGattResult(this, null));
            public IObservable<CharacteristicGattResult> WhenNotificationReceived() => device.notifications.Where(n => n.Characteristic.Uuid == Uuid);
        }
    }
}
