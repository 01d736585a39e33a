/*
 * Builds and decodes the 43-byte macro frames sent to the board: a command byte, a two-byte
 * condition and ten four-byte action slots. The condition is the section number, with bit 0x8000
 * set when the frame is the inverted copy of a macro. GetCondition and CreateMacrosByteArray
 * encode it, while GetSection and CheckIfMacrosIsInverted read the same bit back.
 */
using System;
using System.Collections.Generic;
using Lorlatra.ELLAVEX.Models;
using Lorlatra.ELLAVEX.Types;

namespace Lorlatra.ELLAVEX.Helpers
{
    public static class MacrosHelper
    {
        private const UInt32 INVERTED_BIT = 0x8000u;
        private const byte ACTION_ON_BYTE = 0x80;
        public static byte[] GetCondition(UInt16 section, Boolean isInverted = false)
        {
            if (isInverted)
            {
                // section + INVERTED_BIT is a UInt32, so this returns four bytes and callers use
                // only the first two; section 5 becomes 0x8005, bytes 05 80 00 00 on a
                // little-endian platform. A section of 0x8000 or more carries into bit 16 and
                // loses its top bit in the two bytes used.
                return BitConverter.GetBytes(section + INVERTED_BIT);
            }

            return BitConverter.GetBytes(section);
        }

        public static byte[] CreateMacrosByteArray(MacrosModel macrosModel, Boolean InvertedMacros = false)
        {
            // Unused slots stay zero, and a zero type byte is what ToMacrosModel treats as an
            // empty slot; more than ten actions would run past index 42 and throw.
            var byteArr = new byte[43];

            // Command code: 0x03
            byteArr[0] = (byte)BLEMacrosCommandEnum.MacrosBleAdd;
            
            // Macros condition
            List<AutomationActionModel> actions;

            if (InvertedMacros)
            {
                var condition = MacrosHelper.GetCondition(macrosModel.Section, true);
                byteArr[1] = condition[0];
                byteArr[2] = condition[1];
                actions = new List<AutomationActionModel>();
                // The inverted copy sends each action with its value negated and its type forced
                // to switch, whatever type the original action had.
                foreach (var action in macrosModel.Actions)
                {
                    actions.Add(new AutomationActionModel
                    {
                        Address = action.Address,
                        Value = !action.Value,
                        MacrosType = MacrosTypeEnum.MacrosTypeSwitch
                    });
                }
            }
            else
            {
                var condition = MacrosHelper.GetCondition(macrosModel.Section, false);
                byteArr[1] = condition[0];
                byteArr[2] = condition[1];
                actions = macrosModel.Actions;
            }
            
            var offset = 3; // after command and condition
            foreach (var action in actions)
            {
                //uint16 address
                byte[] addrBytes = BitConverter.GetBytes(action.Address);
                byteArr[offset] = addrBytes[0];
                offset++;
                byteArr[offset] = addrBytes[1];
                offset++;

                // uint8_t value (0x00 || 0x80) as 128 (dec) = 1000 0000 (bin) = 0x80 (hex)
                if (action.Value)
                {
                    byteArr[offset] = ACTION_ON_BYTE;
                }
                else
                {
                    byteArr[offset] = 0x00;
                }
                offset++;
                // uint8_t state = MacrosTypeEnum
                byteArr[offset] = (byte)action.MacrosType;
                offset++;
            }

            return byteArr;
        }

        public static UInt16 GetSection(byte[] condition)
        {

            // Example: a condition that reads as 0x8005 gives section 5 and
            // CheckIfMacrosIsInverted true, while 0x0005 gives 5 and false.
            var section = BitConverter.ToUInt16(condition, 0);
            if (section >= INVERTED_BIT)
            {
                return (ushort)(section - INVERTED_BIT);
            }
            
            return section;
        }

        public static bool CheckIfMacrosIsInverted(byte[] condition)
        {

            if (BitConverter.ToUInt16(condition, 0) >= INVERTED_BIT)
            {
                return true;
            }
            return false;
        }
    }
}
