/*
 * Drives one object type, either the init file or the firmware, through the Secure DFU exchange.
 * Next() builds the opening Select, Next(byte[]) turns each control-point response into the next
 * packet, and Next(DfuPacket) advances after each write. Shared state is Index (bytes written),
 * Offset (bytes the device has executed) and the MaxSize from Select. Data goes out in MTU-3
 * chunks up to Offset+MaxSize, then it is checked by CRC and executed, and a new object is created
 * until Offset reaches the data length and IsDone is set. A CRC mismatch rolls Index back to
 * Offset and recreates the object. Progress events are static, so every schedule reports to the
 * same subscribers.
 */
using Lorlatra.Layout.Extentions;
using Lorlatra.Nrf.NrfDfu.Commands;
using Lorlatra.Nrf.NrfDfu.Gatt;
using Lorlatra.Nrf.NrfDfu.Parsers;
using Lorlatra.Nrf.NrfDfu.Types;
using System;
using Force.Crc32;

namespace Lorlatra.Nrf.NrfDfu.Dfu
{
    public class DfuSchedule
    {
        /// <summary>
        /// Bytes of the last response handled; an identical response is dropped so a repeated
        /// notification cannot advance the state twice.
        /// </summary>
        private Byte[] lastData;
        private const Byte HEADER = 0x60;
        /// <summary>
        /// The MTU granted to DfuDiscover's request (180 unless set); a data packet carries at most
        /// MTU - 3 bytes, the rest being the ATT header.
        /// </summary>
        internal Int32 MTU { get; set; } = 180;

        private DfuFileType Type { get; set; }

        private Byte[] Data { get; set; }

        private SelectParser SelectParser => new SelectParser();

        private CreateParser CreateParser => new CreateParser();

        private CrcParser CrcParser => new CrcParser();

        private ExecuteParser ExecuteParser => new ExecuteParser();

        private SelectRequest SelectRequest => new SelectRequest { DfuFile = Type };

        /// <summary>
        /// The size is read each time CreateCommand is built, so every new object uses the current
        /// Offset.
        /// </summary>
        private CreateRequest CreateRequest => new CreateRequest { DfuFile = Type, Size = GetBlockSize() };

        private CrcRequest CrcRequest => new CrcRequest();

        private ExecuteRequest ExecuteRequest => new ExecuteRequest();

        private SelectResponse SelectResponse { get; set; }

        private CrcResponse CrcResponse { get; set; }

        private ExecuteResponse ExecuteResponse { get; set; }

        private DfuPacket CreateCommand => new DfuPacket
        {
            Point = DfuPointType.Control,
            Data = CreateParser.Pack(CreateRequest)
        };

        private DfuPacket DataCommand => new DfuPacket
        {
            Point = DfuPointType.Data,
            Data = GetFromData()
        };

        private DfuPacket CrcCommand => new DfuPacket
        {
            Point = DfuPointType.Control,
            Data = CrcParser.Pack(CrcRequest)
        };

        private DfuPacket ExecuteCommand => new DfuPacket
        {
            Point = DfuPointType.Control,
            Data = ExecuteParser.Pack(ExecuteRequest)
        };

        private UInt32 DataCrc32 => Crc32Algorithm.Compute(Data);

        /// <summary>
        /// CRC of data[0..Index), covering every byte sent from the start of the file, because the
        /// device's CRC answer also covers the whole transfer, not only the current object.
        /// </summary>
        private UInt32 DataBlockCrc32 => Crc32Algorithm.Compute(Data, 0, Index);

        /// <summary>
        /// Dereferences SelectResponse, so this is only valid after a Select response has been
        /// stored.
        /// </summary>
        private Int32 MaxSize => SelectResponse.MaxSize;

        public Int32 Index { get; private set; }

        public Int32 Offset { get; private set; }

        public Boolean IsDone { get; private set; }

        /// <summary>
        /// Static events, shared by the init and firmware schedules and by every instance.
        /// </summary>
        public static event OnChange2 OnProgressChanged;

        public static event OnChange2 OnInitChange;

        public static event OnChange2 OnComplete;

        public DfuSchedule(DfuFileType type, Byte[] data)
        {
            this.Type = type;
            this.Data = data;

            this.IsDone = false;

            this.Offset = 0;
            this.Index = 0;
        }

        public DfuPacket Next(Byte[] data)
        {
            // A response must begin with the 0x60 response header followed by the opcode it
            // answers.
            if (data == null || data.Length < 2 || data[0] != HEADER)
                return null;

            // Until Select is answered, MaxSize is unknown, so only a Select response is accepted.
            if ((DfuCommandType)data[1] != DfuCommandType.Select && this.SelectResponse == null)
                return null;

            if (this.AreEqual(data, this.lastData))
                return null;

            lastData = data;


            switch ((DfuCommandType)data[1])
            {
                case DfuCommandType.Select:
                    var selectResponse = this.SelectParser.Unpack(data);
                    // MaxSize bounds every object, so a zero or negative value drops the response
                    // and nothing is sent.
                    if (selectResponse == null || selectResponse.MaxSize <= 0) return null;
                    this.SelectResponse = selectResponse;
                    return this.CreateCommand;

                case DfuCommandType.Create:
                    // Index - Offset is how much of the current object has been written; after
                    // Create it is 0, so data is sent. Example: Offset 4096, Index 4096, MaxSize
                    // 4096 gives 0 < 4096.
                    if ((this.Index - this.Offset) < this.MaxSize) return this.DataCommand;
                    else return this.CrcCommand;

                case DfuCommandType.Crc32:
                    var crcResponse = this.CrcParser.Unpack(data);
                    if (crcResponse == null) return null;
                    this.CrcResponse = crcResponse;
                    // Execute only if the device holds exactly Index bytes and its CRC matches the
                    // local one; otherwise Index falls back to the last executed Offset and the
                    // object is created and resent.
                    if (this.CrcResponse.Offset == this.Index && this.CrcResponse.Crc32 == this.DataBlockCrc32) return this.ExecuteCommand;
                    else
                    {
                        this.Index = this.Offset;
                        return this.CreateCommand;
                    }

                case DfuCommandType.Execute:
                    var executeResponse = this.ExecuteParser.Unpack(data);
                    if (executeResponse == null) return null;
                    this.ExecuteResponse = executeResponse;
                    if (this.ExecuteResponse.DfuResult == DfuResultType.Success)
                    {
                        // The new offset prefers the device's count from the CRC response, then
                        // the one from Select, and otherwise keeps the current Offset.
                        var offset = this.Offset;
                        if (this.CrcResponse != null) offset = this.CrcResponse.Offset;
                        else if (this.SelectResponse != null) offset = this.SelectResponse.Offset;
                        if (offset < 0 || offset > this.Data.Length)
                        {
                            this.IsDone = false;
                            return null;
                        }
                        this.Offset = offset;
                        // Done once the executed offset reaches the end; otherwise another object
                        // is created for the rest. Example: length 9000 and MaxSize 4096 give
                        // objects of 4096, 4096 and 808.
                        if (this.Offset == this.Data.Length) this.IsDone = true;
                        else return this.CreateCommand;
                    }
                    else this.IsDone = false;
                    // Returning null leaves the runner waiting; it moves on only when IsDone is
                    // true.
                    return null;

                default:
                    return null;
            }
        }

        internal DfuPacket Next(DfuPacket packet)
        {
            // Only data writes move the schedule forward; after a control write the next step
            // comes from the device's notification.
            if (packet.Point == DfuPointType.Data)
            {
                this.Index += packet.Data.Length;

                if (Type == DfuFileType.Firmware)
                {
                    // Percentage of bytes written. Example: Index 4500 of 9000 gives 50.
                    OnProgressChanged?.Invoke((Int32)((Double)this.Index / this.Data.Length * 100.0));

                    // Fires as the last firmware byte is written, before that object's CRC and
                    // execute are answered.
                    if (Data.Length == Index)
                    {
                        OnComplete?.Invoke(100);
                        DfuUpdate.UpdateStarted = false;
                    }
                }
                else
                {
                    OnInitChange?.Invoke((Int32)((Double)this.Index / this.Data.Length * 100.0));
                }

                // After a data write, ask for the CRC when the object is full or the file is
                // exhausted, otherwise send another chunk. Example: Offset 4096, MaxSize 4096,
                // Index 8192 gives CRC.
                if ((this.Offset + this.MaxSize == this.Index) || (this.Data.Length == this.Index)) return this.CrcCommand;
                else return this.DataCommand;
            }

            return null;
        }

        /// <summary>
        /// The opening Select for this schedule's type; it needs no earlier response.
        /// </summary>
        internal DfuPacket Next()
        {
            var selectRequest = new SelectRequest
            {
                DfuFile = Type
            };

            return new DfuPacket
            {
                Data = SelectParser.Pack(selectRequest),
                Point = DfuPointType.Control
            };
        }

        private Byte[] GetFromData()
        {
            // Chunk = bytes remaining in the object or the file, capped at MTU - 3 and floored at 0.
            // Example: Offset 0, MaxSize 4096, Index 4000, length 9000 gives min(96, 177) = 96.
            var size = Math.Max(0, Math.Min(Math.Min(this.Data.Length, this.Offset + this.MaxSize) - this.Index, MTU - 3));
            var bytes = new Byte[size];
            Array.Copy(this.Data, this.Index, bytes, 0, size);

            return bytes;
        }

        private Int32 GetBlockSize()
        {
            // Object size is MaxSize, or the smaller remainder for the last object.
            return Math.Min(this.MaxSize, this.Data.Length - this.Offset);
        }

        /// <summary>
        /// Byte-by-byte comparison; two nulls count as equal.
        /// </summary>
        private Boolean AreEqual(Byte[] data, Byte[] lastData)
        {
            if (data == null && lastData == null) return true;
            if (data == null || lastData == null) return false;

            if (data.Length != lastData.Length) return false;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] != lastData[i]) return false;
            }

            return true;
        }
    }
}
