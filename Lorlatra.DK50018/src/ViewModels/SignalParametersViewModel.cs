/*
 * Drives a settings page for a board's signal parameters: five byte properties hold dark time,
 * fade speed, flashing speed, night-mode dimming and PWM period, loaded from the edit
 * configuration when the page is navigated to. Moving a slider writes that one value to the board
 * at once and pulses address 1 so the effect shows, while Cancel writes back the snapshot taken on
 * load. Save stores the values and, unless the page was opened for per-output adjustment, replaces
 * the configuration's signals, asks for a name, adds or updates the stored configuration and sends
 * it to the board. Slider writes only go out after navigation has loaded the view.
 */
using Acr.UserDialogs;
using Lorlatra.DK50018.Collections;
using Lorlatra.DK50018.Extentions;
using Lorlatra.DK50018.Models;
using Lorlatra.DK50018.State;
using Lorlatra.DK50018.Types;
using Lorlatra.Layout.Models;
using Lorlatra.Layout.State;
using Lorlatra.Layout.ViewModels;
using Prism.Navigation;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using static Lorlatra.Layout.MarkupExtension.LanguageProvider;

namespace Lorlatra.DK50018.ViewModels
{
	public class SignalParametersViewModel : ViewModel
	{
		/// <summary>
		/// Shared state giving access to the board connection and to the configuration being
		/// edited.
		/// </summary>
		private IDK50018State _dK50018State;

		[Reactive]
		public byte DarkTime { get; set; }

		[Reactive]
		public byte FadeSpeed { get; set; }

		[Reactive]
		public byte FlashingSpeed { get; set; }

		[Reactive]
		public byte NightModeDimming { get; set; }

		[Reactive]
		public byte PwmPeriod { get; set; }

		/// <summary>
		/// Preset from the "cvResult" parameter; its default signals are used when navigation
		/// brings no signal list.
		/// </summary>
		private PresetType adjustPresetType;

		/// <summary>
		/// Signals this page writes into the edit configuration; OnNavigatedTo fills it from a
		/// parameter list or a preset, so Save and InitialBoardSet rely on navigation having run.
		/// </summary>
		private IList<SignalModel> savedOutputList;

		private IList<SignalModel> backupOutputList;

		/// <summary>
		/// Command TryCommand sends to every address next; it flips after each try, and
		/// SetUnsetFirstOut reads it too.
		/// </summary>
		private AddressCommandType defaultAddresCommandType = AddressCommandType.Green;

		/// <summary>
		/// Set by UpdateView; until then ApplyEffects sends nothing to the board.
		/// </summary>
		private bool isViewUpdated;

		/// <summary>
		/// Set when navigation brings "AdjustSignals"; Save then only stores the values and goes
		/// back, with no naming, storing or board write.
		/// </summary>
		private bool isConfigPerOutput;

		/// <summary>
		/// True only while CancelCommand restores values, so the slider commands skip their writes
		/// and pulses during that time.
		/// </summary>
		private bool isCancelSettings;

		/// <summary>
		/// Copy of the values as UpdateView loaded them, used by Cancel to roll back.
		/// </summary>
		private SignalConfigurationModel savedConfig;

		public ICommand SaveCommand { get; }

		public ICommand CancelCommand { get; }

		public ICommand TryCommand { get; }

		public ICommand DarkSliderCommand { get; }

		public ICommand FadeSliderCommand { get; }

		public ICommand FlashSliderCommand { get; }
	
		public ICommand NightModeSliderCommand { get; }

		public SignalParametersViewModel(
			INavigationService navigationService,
			IAppEvent appEvent,
			IUserDialogs dialogs,
			DK50018ConfigurationCollection configCollection,
			IDK50018State dK50018State
			) : base(navigationService)
		{
			_dK50018State = dK50018State;

			Title = Get(Layout.Types.TextType.SignalParameters);
			CanBack = true;
			CanClose = true;

			CloseCommand = ReactiveCommand.Create(() =>
			{
				appEvent.OnEvent.Execute(AppEventType.BoardClose);
			});

			// Runs only when idle; writes the current command type to every AddressType value in
			// enum order, then flips it. Example: the first tap sets all addresses Green, the next
			// all Red.
			TryCommand = ReactiveCommand.Create(async () =>
			{
				if (IsBusy == false)
				{
					IsBusy = true;

					Array values = typeof(AddressType).GetEnumValues();
					foreach (AddressType address in values)
					{
						await _dK50018State.Board.SetSwitchAddress(address, defaultAddresCommandType);
					}

					if (defaultAddresCommandType == AddressCommandType.Green)
					{
						defaultAddresCommandType = AddressCommandType.Red;
					}
					else
					{
						defaultAddresCommandType = AddressCommandType.Green;
					}

					IsBusy = false;
				}
			});

			SaveCommand = ReactiveCommand.Create(async () =>
			{
				// Per-output mode returns here, leaving the signals and the stored collection
				// untouched.
				if (isConfigPerOutput == true)
				{
					_dK50018State.EditConfiguration.SignalConfiguration = new SignalConfigurationModel()
					{
						DarkTime = DarkTime,
						FadeSpeed = FadeSpeed,
						FlashingSpeed = FlashingSpeed,
						NightModeDimming = NightModeDimming,
						PwmPeriod = PwmPeriod
					};

					await navigationService.GoBackAsync();

					return;
				}

				_dK50018State.EditConfiguration.SignalConfiguration = new SignalConfigurationModel()
				{
					DarkTime = DarkTime,
					FadeSpeed = FadeSpeed,
					FlashingSpeed = FlashingSpeed,
					NightModeDimming = NightModeDimming,
					PwmPeriod = PwmPeriod
				};

				// Groups 0 to 3 have their signals removed before the page's list is added, so the
				// configuration holds the page's signals rather than both sets.
				for (int i = 0; i < 4; i++)
				{
					IList<SignalModel> signals = _dK50018State.EditConfiguration.GetSignals(i);
					if (signals != null)
					{
						foreach (SignalModel signal in signals)
						{
							_dK50018State.EditConfiguration.Signals.Remove(signal);
						}
					}
				}

				foreach (SignalModel item in savedOutputList)
				{
					_dK50018State.EditConfiguration.Signals.Add(item);
				}

				// Only the prompt, storing and board write are guarded by IsBusy; the
				// configuration above is changed either way.
				if (IsBusy == false)
				{
					IsBusy = true;

					ConfigurationModel config = _dK50018State.EditConfiguration;

					PromptResult res = await dialogs.PromptAsync(new PromptConfig()
					{
						Title = Get(Layout.Types.TextType.Configuration),
						Placeholder = Get(Layout.Types.TextType.ConfigurationName),
						Text = config.Name
					});

					// Cancelling the prompt leaves the configuration changed in memory but not
					// stored; an empty name shows an alert and stores nothing.
					if (res.Ok)
					{
						if (string.IsNullOrEmpty(res.Text))
						{
							await dialogs.AlertAsync(Get(Layout.Types.TextType.NameIsEmpty), Get(Layout.Types.TextType.ConfigurationName));
						}
						else
						{
							config.Name = res.Text;

							// An empty Id marks a configuration not yet in the collection, so it
							// is added; otherwise the stored one is updated, and the matching app
							// event follows.
							if (config.Id == Guid.Empty)
							{
								await configCollection.AddAsync(config);
								appEvent.OnEvent.Execute(AppEventType.DK50018ConfigurationAdded);
							}
							else
							{
								await configCollection.UpdateAsync(config);
								appEvent.OnEvent.Execute(AppEventType.DK50018ConfigurationUpdated);
							}

							// The actions page opens only when the board accepts the
							// configuration; otherwise an error alert shows and the page stays.
							if (await dK50018State.Board.SetConfiguration(config))
							{
								await navigationService.NavigateAsync(DK50018ViewType.ConfigurationActions);
							}
							else
							{
								await dialogs.AlertAsync(Get(Layout.Types.TextType.Error));
							}
						}
					}

					IsBusy = false;
				}
			});

			CancelCommand = ReactiveCommand.Create(async () =>
			{
				// While this flag is set, the slider commands skip their writes and pulses, so
				// each restored value below is written once.
				isCancelSettings = true;
				DarkTime = savedConfig.DarkTime;
				FadeSpeed = savedConfig.FadeSpeed;
				FlashingSpeed = savedConfig.FlashingSpeed;
				NightModeDimming = savedConfig.NightModeDimming;

				// Each write pairs the same fixed leading number its slider command uses with the
				// restored value; ApplyEffects drops it unless the view is loaded and the page is
				// idle.
				await ApplyEffects(new byte[] { 107, DarkTime });
				await ApplyEffects(new byte[] { 111, FadeSpeed });
				await ApplyEffects(new byte[] { 112, FlashingSpeed });
				await ApplyEffects(new byte[] { 108, NightModeDimming });

				isCancelSettings = false;
			});

			// Each slider command writes its own value, then pulses address 1 so the change shows
			// on an output.
			DarkSliderCommand = ReactiveCommand.Create(async () =>
			{
				if (isCancelSettings == false)
				{
					await ApplyEffects(new byte[] { 107, DarkTime });

					SetUnsetFirstOut();
				}
			});

			FadeSliderCommand = ReactiveCommand.Create(async () =>
			{
				if (isCancelSettings == false)
				{
					await ApplyEffects(new byte[] { 111, FadeSpeed });

					SetUnsetFirstOut();
				}
			});

			FlashSliderCommand = ReactiveCommand.Create(async () =>
			{
				if (isCancelSettings == false)
				{
					await ApplyEffects(new byte[] { 112, FlashingSpeed });

					SetUnsetFirstOut();
				}
			});

			NightModeSliderCommand = ReactiveCommand.Create(async () =>
			{
				if (isCancelSettings == false)
				{
					await ApplyEffects(new byte[] { 108, NightModeDimming });

					SetUnsetFirstOut();
				}
			});
		}

		/// <summary>
		/// async void: callers cannot await it, so the board write in InitialBoardSet may finish
		/// after navigation returns.
		/// </summary>
		public override async void OnNavigatedTo(INavigationParameters parameters)
		{
			base.OnNavigatedTo(parameters);

			if (parameters.ContainsKey("AdjustSignals"))
			{
				isConfigPerOutput = true;
				IList<SignalModel> signals = parameters.GetValue<IList<SignalModel>>("AdjustSignals");
				savedOutputList = new List<SignalModel>();
				foreach (SignalModel signal in signals)
				{
					savedOutputList.Add(signal);
				}

				backupOutputList = savedOutputList;
			}

			if (parameters.ContainsKey("cvResult"))
			{
				adjustPresetType = parameters.GetValue<PresetType>("cvResult");
			}

			// When both "AdjustSignals" and "Signals" are given, this copy replaces the one above
			// while per-output mode stays on.
			if (parameters.ContainsKey("Signals"))
			{
				IList<SignalModel> signals = parameters.GetValue<IList<SignalModel>>("Signals");
				savedOutputList = new List<SignalModel>();
				foreach (SignalModel signal in signals)
				{
					savedOutputList.Add(signal);
				}
			}

			// A list from navigation is shown and sent to the board right away; the preset path
			// below only loads the view and writes nothing to the board.
			if (savedOutputList != null)
			{
				UpdateView(savedOutputList);

				await InitialBoardSet();
			}
			else
			{
				// With no "cvResult" parameter, adjustPresetType keeps its default enum value.
				IList<SignalModel> default_signals = PresetFactory.GetSignal(adjustPresetType);

				savedOutputList = new List<SignalModel>();

				foreach (SignalModel signal in default_signals)
				{
					savedOutputList.Add(signal);
				}

				UpdateView(savedOutputList);
			}
		}

		/// <summary>
		/// Values come from the edit configuration's SignalConfiguration, not from the list
		/// argument; each goes into both the bound property and the snapshot.
		/// </summary>
		private void UpdateView(IList<SignalModel> savedOutputList)
		{
			SignalConfigurationModel config = _dK50018State.EditConfiguration
				.SignalConfiguration;

			savedConfig = new SignalConfigurationModel();

			DarkTime = config.DarkTime;
			savedConfig.DarkTime = config.DarkTime;

			FadeSpeed = config.FadeSpeed;
			savedConfig.FadeSpeed = config.FadeSpeed;

			FlashingSpeed = config.FlashingSpeed;
			savedConfig.FlashingSpeed = config.FlashingSpeed;

			NightModeDimming = config.NightModeDimming;
			savedConfig.NightModeDimming = config.NightModeDimming;

			PwmPeriod = config.PwmPeriod;
			savedConfig.PwmPeriod = config.PwmPeriod;

			// Enables ApplyEffects only once every property holds its loaded value.
			isViewUpdated = true;
		}

		/// <summary>
		/// Sends the current default command to address 1, then its opposite, so the output ends on
		/// the opposite of defaultAddresCommandType. Being async void, the slider commands don't
		/// wait for these writes.
		/// </summary>
		private async void SetUnsetFirstOut()
		{
			await _dK50018State.Board.SetSwitchAddress(AddressType.Address1,
				defaultAddresCommandType);

			if (defaultAddresCommandType == AddressCommandType.Green)
			{
				await _dK50018State.Board.SetSwitchAddress(AddressType.Address1,
					AddressCommandType.Red);
			}
			else
			{
				await _dK50018State.Board.SetSwitchAddress(AddressType.Address1,
					AddressCommandType.Green);
			}
		}

		/// <summary>
		/// Returns true only when the view is loaded, the page is idle and the board accepts the
		/// value; &amp;&amp; stops early, so the board isn't called otherwise.
		/// </summary>
		private async Task<bool> ApplyEffects(CvValue value)
		{
			if (isViewUpdated && IsBusy == false && await _dK50018State.Board.SetCVValue(value))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Same signal replacement as Save, then sends the whole edit configuration to the board
		/// when idle; the board's answer is kept in isPass and false is returned.
		/// </summary>
		private async Task<bool> InitialBoardSet()
		{
			for (int i = 0; i < 4; i++)
			{
				IList<SignalModel> signals = _dK50018State.EditConfiguration.GetSignals(i);
				if (signals != null)
				{
					foreach (SignalModel signal in signals)
					{
						_dK50018State.EditConfiguration.Signals.Remove(signal);
					}
				}
			}

			foreach (SignalModel item in savedOutputList)
			{
				_dK50018State.EditConfiguration.Signals.Add(item);
			}

			if (IsBusy == false)
			{
				IsBusy = true;

				ConfigurationModel config = _dK50018State.EditConfiguration;

				bool isPass = await _dK50018State.Board
					.SetConfiguration(config);

				IsBusy = false;
			}

			return false;
		}
	}
}
