using Lorlatra.Nrf.NrfDfu.Commands;
using Lorlatra.Nrf.NrfDfu.Types;

namespace Lorlatra.Nrf.NrfDfu.Parsers
{
    /// <summary>
    /// Execute sends only the opcode; the response holds just the result byte.
    /// </summary>
    public class ExecuteParser
    {
        private const byte HEADER = 0x60;

        /// <summary>
        /// Ejecuta el objeto que se ha enviado a la región del firmware. Si no se ha recibido ningún objeto, el comando fallará.
        /// La ejecución de un comando desde una región inválida causará un evento de HardFault o MemManage
        /// </summary>
        /// <param name="value">Comando que será enviado por el cliente al destino(dispositivo)</param>
        /// <returns>Comando Execute encapsulado en un paquete de bytes</returns>
        public byte[] Pack(ExecuteRequest value)
        {
            return new byte[]
            {
                (byte)DfuCommandType.Execute
            };
        }

        /// <summary>
        /// Desencapsula un array de bytes que fue enviado por el dispositivo
        /// para extrar los datos definidos por su estructura
        /// </summary>
        /// <param name="packet">Arrego de bytes recibido desde el destino(dispositivo)</param>
        /// <returns>Comando Execute desencapsulado</returns>
        public ExecuteResponse Unpack(byte[] packet)
        {
            // Shorter packets or packets with another opcode return null, so the schedule does not
            // advance.
            if (packet == null || packet.Length < 3 || packet[0] != HEADER || packet[1] != (byte)DfuCommandType.Execute)
                return null;

            return new ExecuteResponse
            {
                DfuResult = (DfuResultType)packet[2],
            };
        }
    }
}
