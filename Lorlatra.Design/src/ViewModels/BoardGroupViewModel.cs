/*
 * Supplies a fixed list of four board entries and a command that, when an entry is selected,
 * navigates to the main design view. It uses the navigation service that is also handed to
 * ViewModelBase. Both the list and the command are built once in the constructor and exposed
 * through get-only properties. The command is created from a task, so the navigation call is
 * awaited.
 */
using Lorlatra.Design.Extentions;
using Lorlatra.Design.Types;
using Prism.Navigation;
using ReactiveUI;
using System.Collections.Generic;

namespace Lorlatra.Design.ViewModels
{
    public class BoardGroupViewModel : ViewModelBase
    {
        public BoardGroupViewModel(INavigationService navigationService) : base(navigationService)
        {
            Items = new List<BoardItem>()
            {
                new BoardItem()
                {
                    Name = "Board #1",
                    ImageUrl = "dr4018.png",
                    Online = true
                },
                new BoardItem()
                {
                    Name = "Board #4",
                    ImageUrl = "dr4018.png",
                    Online = false
                },
                new BoardItem()
                {
                    Name = "Board #7",
                    ImageUrl = "dr4018.png",
                    Online = true
                },
                new BoardItem()
                {
                    Name = "Board #8",
                    ImageUrl = "dr4018.png",
                    Online = false
                }
            };

            // The target does not depend on which entry was chosen: any selection navigates to
            // DesignViewType.Main.
            ItemSelectedCommamd = ReactiveCommand.CreateFromTask<BoardItem>(async x => await navigationService.NavigateAsync(DesignViewType.Main));
        }

        public IList<BoardItem> Items { get; }
        public System.Windows.Input.ICommand ItemSelectedCommamd { get; }
    }

    /// <summary>
    /// Mutable row data, filled here by object initializers.
    /// </summary>
    public class BoardItem
    {
        public string Name { get; set; }
        public object Type { get; set; }
        public bool Online { get; set; }
        public string ImageUrl { get; set; }
    }
}
