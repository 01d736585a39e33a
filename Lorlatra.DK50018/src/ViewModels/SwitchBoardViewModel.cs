/*
 * Shows sixteen address tiles for a board and lets each be switched between Green and Red. On
 * navigation it reads every address state and the board's base address, names each tile by base
 * plus offset, and disables tiles past the board's highest address. A tap toggles one tile and
 * writes its new command to the board, with IsBusy keeping taps and loading from overlapping.
 */
using Acr.UserDialogs;
using Lorlatra.DK50018.Board;
using Lorlatra.DK50018.Configuration;
using Lorlatra.DK50018.State;
using Lorlatra.DK50018.Types;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.State;
using Lorlatra.Layout.ViewModels;
using Prism.Navigation;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using static Lorlatra.Layout.MarkupExtension.LanguageProvider;

namespace Lorlatra.DK50018.ViewModels
{
	public class SwitchBoardViewModel : ViewModel
	{
		/// <summary>
		/// Always 16 entries, created in the constructor, so index i holds the tile named i+1 until
		/// navigation renames it.
		/// </summary>
		public IList<AddressViewModel> Addresses { get; } =
			new List<AddressViewModel>();

		public ICommand AddressSelectedCommand { get; }

		private IDK50018State _dK50018State;

		[Reactive]
		public string Status { get; set; }

		public SwitchBoardViewModel(
			INavigationService navigationService,
			IAppEvent appEvent,
			IUserDialogs dialogs,
			ILocalHost localHost,
			IDK50018State dK50018State
			) : base(navigationService)
		{
			_dK50018State = dK50018State;

			Title = Get(Layout.Types.TextType.SwitchBoard);
			CanBack = true;
			CanClose = true;

			CloseCommand = ReactiveCommand.Create(() =>
			{
				appEvent.OnEvent.Execute(AppEventType.BoardClose);
			});

			InitAddresses();

			// Takes the tile index from the view; a tap while busy is ignored.
			AddressSelectedCommand = ReactiveCommand.Create<int, Task>(async (i) =>
			{
				if (IsBusy == false)
				{
					IsBusy = true;

					Addresses[i].IsSelected = !Addresses[i].IsSelected;

					// Deselected maps to Red and selected to Green.
					Addresses[i].CommandType = Addresses[i].IsSelected ? AddressCommandType.Green : AddressCommandType.Red;

					// The tile index is cast straight to AddressType, so index 0 is the enum's
					// value 0.
					AddressType addressType = (AddressType)i;

					try
					{
						await _dK50018State.Board
							.SetAddress(addressType, Addresses[i].CommandType);
					}
					catch
					{
						// A write that throws is shown, and the next tap can try again.
						Status = Get(Layout.Types.TextType.Bcu_BoardSendFailure);
					}

					IsBusy = false;
				}
			});
		}

		private void InitAddresses()
		{
			for (int i = 0; i < 16; i++)
			{
				Addresses.Add(new AddressViewModel()
				{
					Name = (i + 1).ToString(),
					IsSelected = false
				});
			}
		}

		/// <summary>
		/// async void, so the page shows before the reads finish; IsBusy stays true meanwhile and
		/// blocks taps.
		/// </summary>
		public override async void OnNavigatedTo(INavigationParameters parameters)
		{
			base.OnNavigatedTo(parameters);

			IsBusy = true;

			AddressCommandType[] values = await _dK50018State
				.Board.GetSwitchAddresses();

			BoardAddress boardAddress = await _dK50018State
				.Board.GetBoardAddress();

			// A failed read gives null: the placeholder names stay and the failure is shown.
			if (values == null || boardAddress == null)
			{
				Status = Get(Layout.Types.TextType.Bcu_BoardSendFailure);
				IsBusy = false;
				return;
			}

			// values needs at least 16 entries, one per tile.
			for (int i = 0; i < 16; i++)
			{
				// Selected means Green, the value a toggle sends for a selected address.
				Addresses[i].IsSelected = values[i] ==
					AddressCommandType.Green;
				Addresses[i].CommandType = values[i];
				// Example: base 10 gives names 10 to 25; if the maximum were 20, the tiles named
				// 21 to 25 would be disabled.
				Addresses[i].Enabled = boardAddress.Value + i <= DK50018Board.MAX_ADDRESS;
				Addresses[i].Name = (boardAddress.Value + i).ToString();
			}

			IsBusy = false;
		}
	}

	public class AddressViewModel : ReactiveObject
	{
		[Reactive]
		public string Name { get; set; }

		[Reactive]
		public bool IsSelected { get; set; }

		[Reactive]
		public bool Enabled { get; set; }

		/// <summary>
		/// Not reactive: changing it alone doesn't notify the view.
		/// </summary>
		public AddressCommandType CommandType { get; set; }
	}
}
