using Lorlatra.Layout.Extentions;
using Lorlatra.Nrf.NrfDfu.Commands;
using Lorlatra.Nrf.NrfDfu.Types;

namespace Lorlatra.Nrf.NrfDfu.Parsers
{
    /// <summary>
    /// Builds the Create command: opcode, file type, then the 4 bytes of the object size.
    /// </summary>
    public class CreateParser
    {
        private const byte HEADER = 0x60;

        /// <summary>
        /// Crea un nuevo objeto en una de las regiones donde debe colocarse el archivo que se enviará
        /// en el modo DFU que puede ser el InitFile o el Firmware. Independientemente de cuándo se crea el
        /// objeto o se escribe en él, el objeto está bloqueado hasta la ejecución / activación del firmware.
        /// </summary>
        /// <param name="value">Comando que será enviado por el cliente al destino(dispositivo)</param>
        /// <returns>El tipo de archivo, tamaño de los datos antes de la compresión y tamaño de los datos después de la compresión</returns>
        public byte[] Pack(CreateRequest value)
        {
            // The size is written byte for byte in the order ToBytes returns, so the device reads
            // them in that order.
            byte[] size = value.Size.ToBytes();

            return new byte[]
            {
                (byte)DfuCommandType.Create,
                (byte)value.DfuFile,
                size[0],
                size[1],
                size[2],
                size[3]
            };
        }

        /// <summary>
        /// Desencapsula un array de bytes que fue enviado por el dispositivo
        /// para extrar los datos definidos por su estructura
        /// </summary>
        /// <param name="packet">Arrego de bytes recibido desde el destino(dispositivo)</param>
        /// <returns>Comando Create desencapsulado</returns>
        public CreateResponse Unpack(byte[] packet)
        {
            // A Create response carries only header, opcode and result, so 3 bytes are enough.
            if (packet == null || packet.Length < 3 || packet[0] != HEADER || packet[1] != (byte)DfuCommandType.Create)
                return null;

            return new CreateResponse
            {
                DfuResult = (DfuResultType)packet[2],
            };
        }
    }
}
