using Lorlatra.Layout.Extentions;
using Lorlatra.Nrf.NrfDfu.Commands;
using Lorlatra.Nrf.NrfDfu.Types;

namespace Lorlatra.Nrf.NrfDfu.Parsers
{
    /// <summary>
    /// Builds the CRC request and parses its response, which is laid out as header, opcode, result,
    /// 4-byte offset and 4-byte CRC.
    /// </summary>
    public class CrcParser
    {
        private const byte HEADER = 0x60;

        /// <summary>
        /// Permite al cliente recuperar la compensación y CRC del bloque de datos del objeto
        /// que el destinatario ha recibido hasta el momento
        /// </summary>
        /// <param name="value">Comando que será enviado por el cliente al destino(dispositivo)</param>
        /// <returns>Comando Crc encapsulado en un paquete de bytes</returns>
        public byte[] Pack(CrcRequest value)
        {
            return new byte[]
            {
                (byte)DfuCommandType.Crc32
            };
        }

        /// <summary>
        /// Desencapsula un array de bytes que fue enviado por el dispositivo
        /// para extrar los datos definidos por su estructura
        /// </summary>
        /// <param name="packet">Arrego de bytes recibido desde el destino(dispositivo)</param>
        /// <returns>Comando Crc desencapsulado</returns>
        public CrcResponse Unpack(byte[] packet)
        {
            // Responses shorter than 11 bytes (1 + 1 + 1 + 4 + 4), or carrying another header or
            // opcode, yield null and are ignored by the caller.
            if (packet == null || packet.Length < 11 || packet[0] != HEADER || packet[1] != (byte)DfuCommandType.Crc32)
                return null;

            return new CrcResponse
            {
                DfuResult = (DfuResultType)packet[2],
                Offset = packet.ToInt(3),
                Crc32 = packet.ToUInt(7)
            };
        }
    }
}
