// Stand-in for ReactiveUI.Fody.Helpers' ReactiveAttribute (package ReactiveUI.Fody, not served here).
// It only marks a property; the weaver in stubs/ReactiveUI.Fody makes the marked auto-property raise
// PropertyChanged when it is set.
using System;

namespace ReactiveUI.Fody.Helpers
{
    /// <summary>Marks a property whose setter the ReactiveUI weaver turns into RaiseAndSetIfChanged.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ReactiveAttribute : Attribute
    {
    }
}
