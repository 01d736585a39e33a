/*
 * Describes one output for a list: it keeps the OutputType and a label made of the localized
 * output word and the type's number plus one.
 */
using System;
using Lorlatra.DK50018.Types;
using Lorlatra.Layout.MarkupExtension;
using ReactiveUI;

namespace Lorlatra.DK50018.ViewModels
{
    public class OutputItemViewModel : ReactiveObject
    {
        [ReactiveUI.Fody.Helpers.Reactive]
        public string Name { get; set; }
        [ReactiveUI.Fody.Helpers.Reactive]
        public OutputType Type { get; set; }

        public OutputItemViewModel(OutputType type)
        {
            Type = type;
            // An enum value of 0 gives the label "Output 1", so the numbering starts at one.
            Name = String.Format("{0} {1}", LanguageProvider.Get(Layout.Types.TextType.Output), (int)type + 1);
        }
    }
}
