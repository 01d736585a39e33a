/*
 * One macro action, packed by MacrosHelper into a four-byte slot: address, on/off value byte, type
 * byte.
 */
using System;
using Lorlatra.ELLAVEX.Types;

namespace Lorlatra.ELLAVEX.Models
{
    public class AutomationActionModel
    {
        public virtual Guid Id { get; set; }

        public virtual UInt16 Address { get; set; }

        public virtual Boolean Value { get; set; }

        public virtual MacrosTypeEnum MacrosType { get; set; }
    }
}
