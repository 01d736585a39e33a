using Lorlatra.Layout.Extentions;
using Lorlatra.Nrf.NrfDfu.Commands;
using Lorlatra.Nrf.NrfDfu.Types;

namespace Lorlatra.Nrf.NrfDfu.Parsers
{
    /// <summary>
    /// Builds the packet receipt notification request: opcode followed by the first two bytes of
    /// the number.
    /// </summary>
    public class PrnParser
    {
        private const byte HEADER = 0x60;

        /// <summary>
        /// Establece el valor del umbral de agrupación a un valor determinado
        /// </summary>
        /// <param name="value">Comando que será enviado por el cliente al destino(dispositivo)</param>
        /// <returns>El umbral de agrupación de paquetes encapsulado en un paquete de bytes</returns>
        public byte[] Pack(PrnRequest value)
        {
            byte[] number = value.Number.ToBytes();

            return new byte[]
            {
                (byte)DfuCommandType.PRN,
                number[0],
                number[1]
            };
        }

        /// <summary>
        /// Desencapsula un array de bytes que fue enviado por el dispositivo
        /// para extrar los datos definidos por su estructura
        /// </summary>
        /// <param name="packet">Arrego de bytes recibido desde el destino(dispositivo)</param>
        /// <returns>Umbral de agrupación de paquetes desencapsulado</returns>
        public PrnResponse Unpack(byte[] packet)
        {
            // A set-PRN response carries only header, opcode and result, so 3 bytes are enough.
            if (packet == null || packet.Length < 3 || packet[0] != HEADER || packet[1] != (byte)DfuCommandType.PRN)
                return null;

            return new PrnResponse
            {
                DfuResult = (DfuResultType)packet[2],
            };
        }
    }
}
