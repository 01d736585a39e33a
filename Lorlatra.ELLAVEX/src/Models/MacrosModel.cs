/*
 * One macro bound to a section; HasInvertedMacros makes WriteMacros send a second, inverted frame,
 * and a frame fits at most ten Actions.
 */
using System;
using System.Collections.Generic;
using Lorlatra.ELLAVEX.Board;

namespace Lorlatra.ELLAVEX.Models
{
    public class MacrosModel
    {
        public virtual Guid Id { get; set; }

        public virtual UInt16 Section { get; set; }

        public virtual String Name { get; set; }

        public virtual Boolean HasInvertedMacros { get; set; }

        public virtual Guid BoardID { get; set; }

        public virtual List<AutomationActionModel> Actions { get; set; }
    }
}
