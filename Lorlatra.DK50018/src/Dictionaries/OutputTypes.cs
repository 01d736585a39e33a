/*
 * Supplies the sixteen OutputType values in order from Output1 to Output16.
 */
using Lorlatra.DK50018.Types;

namespace Lorlatra.DK50018.Dictionaries
{
    public static class OutputTypes
    {
        /// <summary>
        /// The expression body builds a fresh array on every read, so a caller that reorders or
        /// changes its copy does not affect others.
        /// </summary>
        public static OutputType[] Items => new OutputType[]
            {
                OutputType.Output1, OutputType.Output2, OutputType.Output3, OutputType.Output4,
                OutputType.Output5, OutputType.Output6, OutputType.Output7, OutputType.Output8,
                OutputType.Output9, OutputType.Output10, OutputType.Output11, OutputType.Output12,
                OutputType.Output13, OutputType.Output14, OutputType.Output15, OutputType.Output16
            };
    }
}
