/*
 * Describes one preset in a selectable list, with its group name, name and image taken from the
 * PresetType extension methods.
 */
using System;
using Lorlatra.Board.Models;
using Lorlatra.DK50018.Extentions;
using Lorlatra.DK50018.Types;
using Lorlatra.DK50018.ViewModels;
using Lorlatra.Layout.ViewModels;
using ReactiveUI;

namespace Lorlatra.DK50018.ViewModels
{
    public class PresetListItemViewModel : ReactiveObject
    {
        [ReactiveUI.Fody.Helpers.Reactive]
        public string GroupName { get; set; }
        [ReactiveUI.Fody.Helpers.Reactive]
        public string Name { get; set; }

        [ReactiveUI.Fody.Helpers.Reactive]
        public bool CanSelect { get; set; }

        [ReactiveUI.Fody.Helpers.Reactive]
        public bool IsSelected { get; set; }

        public string ImageUrl { get; set; }
        public PresetType Type { get; set; }
        public PresetListItemViewModel(PresetType type) 
        {
            GroupName = type.GetGroupName();
            Name = type.GetName();
            Type = type;
            CanSelect = true;
            IsSelected = false;
            ImageUrl = type.GetImage();
        }

        /// <summary>
        /// Every item gets the newly selected type. Only the matching item becomes selected and
        /// unselectable; for items A and B, selecting A gives A IsSelected true and CanSelect
        /// false, and B the reverse.
        /// </summary>
        public void OnSelectionChange(PresetType type)
        {
            CanSelect = Type != type;
            IsSelected = Type == type;

        }
    }
}
