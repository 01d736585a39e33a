/*
 * Turns a 43-byte macro frame read from the board back into a MacrosModel, the reverse of
 * CreateMacrosByteArray: byte 0 is the command, bytes 1 and 2 the condition holding section and
 * inverted flag, then ten four-byte action slots.
 */
using System;
using Lorlatra.ELLAVEX.Helpers;
using Lorlatra.ELLAVEX.Models;

namespace Lorlatra.ELLAVEX.Extensions
{
    public static class ByteArrExtension
    {
        public static MacrosModel ToMacrosModel(this byte[] arr)
        {
            if (arr.Length != 43)
            {
                return null;
            }

            var model = new MacrosModel();
            var condition = new byte[] { arr[1], arr[2] };
            model.HasInvertedMacros = MacrosHelper.CheckIfMacrosIsInverted(condition);
            model.Name = "Macros from device";
            model.Section = MacrosHelper.GetSection(condition);
            model.Actions = new System.Collections.Generic.List<AutomationActionModel>(10);
            // i runs 3, 7, ..., 39, so ten slots are read and the last ends at byte 42; a slot
            // whose type byte is 0 is empty and skipped, and any nonzero value byte counts as on.
            for(var i = 3; i <= arr.Length - 4; i += 4)
            {
                var address = BitConverter.ToUInt16(arr, i);
                bool value = Convert.ToBoolean(arr[i+2]);
                var macrosType = arr[i+3];
                if (macrosType != 0)
                {
                    model.Actions.Add(new AutomationActionModel{
                        Address = address,
                        Value = value,
                        MacrosType = (Lorlatra.ELLAVEX.Types.MacrosTypeEnum) macrosType
                    });
                }
            }

            return model;
        }
    }
}
