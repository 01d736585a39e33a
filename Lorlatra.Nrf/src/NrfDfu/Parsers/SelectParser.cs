using Lorlatra.Layout.Extentions;
using Lorlatra.Nrf.NrfDfu.Commands;
using Lorlatra.Nrf.NrfDfu.Types;

namespace Lorlatra.Nrf.NrfDfu.Parsers
{
    /// <summary>
    /// Select asks for the object region of the given file type; the response carries the maximum
    /// object size and the current offset and CRC.
    /// </summary>
    public class SelectParser
    {
        private const byte HEADER = 0x60;

        /// <summary>
        /// Devuelve el tamaño máximo de objeto para la región de datos o comando requerida y el desplazamiento y CRC del objeto en esa región(si existe)
        /// </summary>
        /// <param name="value">Comando que será enviado por el cliente al destino(dispositivo)</param>
        /// <returns>Comando Selct encapsulado en un paquete de bytes</returns>
        public byte[] Pack(SelectRequest value)
        {
            return new byte[] { (byte)DfuCommandType.Select, (byte)value.DfuFile };
        }

        /// <summary>
        /// Desencapsula un array de bytes que fue enviado por el dispositivo
        /// para extrar los datos definidos por su estructura
        /// </summary>
        /// <param name="packet">Arrego de bytes recibido desde el destino(dispositivo)</param>
        /// <returns>Comando Select desencapsulado</returns>
        public SelectResponse Unpack(byte[] packet)
        {
            // 15 bytes = header, opcode, result, plus three 4-byte fields at bytes 3, 7 and 11.
            if (packet == null || packet.Length < 15 || packet[0] != HEADER || packet[1] != (byte)DfuCommandType.Select)
                return null;

            return new SelectResponse
            {
                DfuResult = (DfuResultType)packet[2],
                MaxSize   = packet.ToInt(3),
                Offset    = packet.ToInt(7),
                Crc32     = packet.ToUInt(11)
            };
        }
    }
}
