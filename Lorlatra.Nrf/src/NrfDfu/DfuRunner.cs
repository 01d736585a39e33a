/*
 * Runs a DFU transfer over the control and data characteristics from DfuPoints. Update builds two
 * schedules, init file then firmware, and Subscribe sends the first schedule's Select once
 * control-point notifications are enabled. Each notification goes to the current schedule, and the
 * packet it returns is sent. After every successful write the schedule is asked again, so writes
 * and notifications together drive the chain. When a schedule returns no packet and reports done,
 * the runner opens the next schedule, and it completes the observer after the last. Update must be
 * called before Subscribe.
 */
using System;
using System.Collections.Generic;

using Lorlatra.Nrf.NrfDfu.Application;
using Lorlatra.Nrf.NrfDfu.Dfu;
using Lorlatra.Nrf.NrfDfu.Gatt;
using Lorlatra.Nrf.NrfDfu.Types;

using Plugin.BluetoothLE;

namespace Lorlatra.Nrf.NrfDfu
{
    public class DfuRunner : IObservable<DfuEventArgs>, IDisposable
    {
        private IGattCharacteristic Control { get; set; }

        private IGattCharacteristic Data { get; set; }

        private IObserver<DfuEventArgs> Messenger { get; set; }

        private IList<DfuSchedule> Schedules { get; set; }

        private Int32 CurrentId { get; set; }

        private Int32 ErrorCnt { get; set; }

        private Guid Guid = Guid.NewGuid();

        /// <summary>
        /// Static, so the notification subscription is shared by every runner instance.
        /// </summary>
        public static IDisposable DisposableNotificator;

        private const Int32 ERROR_LIMIT = 3;

        public static Boolean ControlSent { get; set; }

        public static Boolean NotificationReceived { get; private set; }

        private static Boolean TimerStarted { get; set; }

        private Boolean IsSubscribed { get; set; }

        /// <summary>
        /// Hex string of the last notification handled.
        /// </summary>
        private String Last { get; set; }

        public IDisposable Subscribe(IObserver<DfuEventArgs> observer)
        {
            Messenger = observer;
            CurrentId = 0;
            // Built now but sent only after notifications are enabled, so the device's answer to
            // it arrives through the handler.
            var first = Schedules[CurrentId].Next();
            var package = "";

            // The handler is attached once per runner; a later Subscribe only resets Messenger and
            // CurrentId and sends nothing.
            if (!IsSubscribed)
            {
                IsSubscribed = true;

                DisposableNotificator = Control.WhenNotificationReceived().Subscribe(x =>
                {
                    // CurrentId 2 is past both schedules, so later notifications are ignored.
                    if (CurrentId == 2)
                    {
                        DisposableNotificator = null;
                        return;
                    }

                    package = BitConverter.ToString(x.Data);
                    // A notification whose bytes match the previous one of this update is dropped,
                    // so a repeated response never advances the schedule twice.
                    if (Last != package)
                    {
                        NotificationReceived = true;
                        Last = package;
                        var packet = Schedules[CurrentId].Next(x.Data);

                        // A null packet alone is not progress; only when the schedule is also done
                        // does the runner open the next schedule with its Select.
                        if (packet == null && Schedules[CurrentId].IsDone)
                        {
                            CurrentId++;

                            if (CurrentId < Schedules.Count)
                            {
                                packet = Schedules[CurrentId].Next();
                            }
                            else
                            {
                                observer.OnCompleted();
                            }
                        }

                        if (packet != null)
                        {
                            Send(packet);
                        }
                    }
                }, ex =>
                {
                    observer.OnError(new DfuException("DFU Control Point Notification Error", ex));
                });

                // Activar notificacion del control point y manda enviar el primer paquete
                Control.EnableNotifications(true).Subscribe(x =>
                {
                    Send(first);
                }, ex =>
                {
                    observer.OnError(new DfuException("DFU Control Point Enable Notification Error", ex));
                });

            }

            return this;
        }

        /// <summary>
        /// Control writes expect a response; on success the error count is reset and the schedule
        /// picks the next packet, and a failed write is reported to the observer.
        /// </summary>
        private void SendControl(DfuPacket packet)
        {
            ControlSent = true;
            NotificationReceived = false;

            Control.Write(packet.Data).Subscribe(x =>
            {
                ErrorCnt = 0;
                // For control packets Next returns null, so the next step waits for the device's
                // notification.
                var next = Schedules[CurrentId].Next(packet);
                if (next != null)
                {
                    Send(next);
                }
            }, ex =>
            {
                this.Messenger.OnError(new DfuException("DFU Control Point Write Error", ex));
            });
        }

        private void SendData(DfuPacket packet)
        {
            ControlSent = false;
            Data.WriteWithoutResponse(packet.Data).Subscribe(x =>
            {
                // Blocks the callback thread 10 ms before the next chunk is written.
                System.Threading.Thread.Sleep(10);
                ErrorCnt = 0;
                var next = Schedules[CurrentId].Next(packet);
                if (next != null)
                {
                    Send(next);
                }
            },
            ex =>
            {
                // The same packet is retried, and the count resets on any success, so only the
                // fourth failure in a row (ErrorCnt 4 > 3) is reported.
                ErrorCnt++;

                if (ErrorCnt > ERROR_LIMIT)
                {
                    this.Messenger.OnError(new DfuException($"DFU Control Point Write Error ({ERROR_LIMIT})", ex));
                }
                else
                {
                    SendData(packet);
                }
            });
        }

        public IObservable<DfuEventArgs> Update(DfuPoints points, DfuData file)
        {
            // Cleared by DfuSchedule when the last firmware byte is written.
            DfuUpdate.UpdateStarted = true;

            // Order matters: CurrentId 0 is the init file and 1 is the firmware, and the handler
            // treats 2 as finished. Both schedules use the granted MTU.
            this.Schedules = new List<DfuSchedule>()
                {
                    new DfuSchedule(DfuFileType.InitFile, file.InitData) { MTU = points.Mtu },
                    new DfuSchedule(DfuFileType.Firmware, file.Firmware) { MTU = points.Mtu }
                };

            this.Control = points.Control;
            this.Data = points.Data;
            return this;
        }

        private void Send(DfuPacket packet)
        {
            // A packet with any other Point value is not sent.
            switch (packet.Point)
            {
                case DfuPointType.Data:
                    SendData(packet);
                    break;
                case DfuPointType.Control:
                    SendControl(packet);
                    break;
            }
        }

        public void Dispose()
        {
        }
    }
}
