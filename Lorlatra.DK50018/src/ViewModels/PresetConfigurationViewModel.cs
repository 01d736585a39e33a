/*
 * Runs the page for editing a board's preset configuration, which is held in the shared
 * IDK50018State. When the page opens, it loads the start address, decoder address and protocol,
 * either from a saved configuration or by reading the board, and then fills the item lists.
 * Changes to the start address and to the protocol toggle are written both to EditConfiguration
 * and to the board, but only after OnNavigatedTo has finished, because IsNavigated gates both
 * handlers. IsBusy makes these board writes, saving and item navigation run one at a time. Saving
 * asks for a name, adds or updates the configuration in the collection, and then sends it to the
 * board.
 */
namespace Lorlatra.DK50018.ViewModels
{
  using Acr.UserDialogs;
  using Lorlatra.DK50018.Collections;
  using Lorlatra.DK50018.Configuration;
  using Lorlatra.DK50018.Extentions;
  using Lorlatra.DK50018.Models;
  using Lorlatra.DK50018.State;
  using Lorlatra.DK50018.Types;
  using Lorlatra.DK50018.ViewModels.Items;
  using Lorlatra.Layout.Extentions;
  using Lorlatra.Layout.Models;
  using Lorlatra.Layout.State;
  using Lorlatra.Layout.Types;
  using Lorlatra.Layout.ViewModels;
  using DynamicData;
  using Prism.Navigation;
  using ReactiveUI;
  using ReactiveUI.Fody.Helpers;
  using System;
  using System.Collections.ObjectModel;
  using System.Reactive.Linq;
  using System.Threading.Tasks;
  using System.Windows.Input;

  using static Lorlatra.Layout.MarkupExtension.LanguageProvider;

  public class PresetConfigurationViewModel : Layout.ViewModels.ViewModel
  {
    private const int MAX_SHORT_ADDRESS = 255;

    private const int MAX_LONG_ADDRESS = 9999;

    private const int MAX_ADDRESS = 2048;

    /// <summary>
    /// Published as MaxAddress at the end of OnNavigatedTo.
    /// </summary>
    private const int MAX_ADDRESS_PER_OUTPUT = 2033;

    /// <summary>
    /// Latest protocol choice, true meaning ROCO. It is seeded from the board in OnNavigatedTo and
    /// read only after the wait in ProtocolChanged, so a toggle that had to queue writes the newest
    /// value.
    /// </summary>
    private bool isROCOProtocolChoose;
    /// <summary>
    /// False until OnNavigatedTo has finished loading, and false again after leaving the page;
    /// while it is false, property changes made during loading do not reach the board.
    /// </summary>
    private bool IsNavigated { get; set; }

    private IDK50018State _dK50018State;

    public PresetConfigurationViewModel(
      IDK50018State dK50018State,
      INavigationService navigationService,
      IUserDialogs dialogs,
      DK50018ConfigurationCollection configCollection,
      IAppEvent appEvent) : base(navigationService)
    {
      ConfigItems = new ObservableCollection<PresetItemViewModel>();
      NewItems = new ObservableCollection<PresetItemViewModel>();

      // Both item commands share SelectItem, and the handlers are local functions so they can
      // capture the injected services.
      SaveAndConfigure = ReactiveCommand.CreateFromTask(SaveConfiguration);
      CancelCommand = ReactiveCommand.CreateFromTask(async () => { await navigationService.GoBackAsync(); });
      PreviewCommand = ReactiveCommand.Create(() => appEvent.OnEvent.Execute(AppEventType.NavFlyOut));
      ConfigItemSelected = ReactiveCommand.CreateFromTask<PresetItemViewModel>(SelectItem);
      NewItemSelected = ReactiveCommand.CreateFromTask<PresetItemViewModel>(SelectItem);
      StartAddressChangedCommand = ReactiveCommand.CreateFromTask(StartAddressChanged);

      _dK50018State = dK50018State;

      // WhenAnyValue also emits the current value when subscribing; that first call does nothing
      // because IsNavigated is still false.
      this.WhenAnyValue(x => x.ProtocolROCO).Subscribe(ProtocolChanged);

      async Task SelectItem(PresetItemViewModel item)
      {
        // A tap is ignored while another operation holds IsBusy, so a double tap does not push two
        // pages.
        if (IsBusy == false)
        {
          IsBusy = true;
          NavigationParameters parameters = new NavigationParameters();
          parameters.Add("PresetItem", item);

          // Group types other than Switch and Signal navigate nowhere and simply release IsBusy.
          switch (item.GroupType)
          {
            case PresetItemGroupType.Switch:

              await navigationService.NavigateAsync(DK50018ViewType.SwitchConfiguration, parameters);
              break;

            case PresetItemGroupType.Signal:

              await navigationService.NavigateAsync(DK50018ViewType.PresetSignal, parameters);
              break;
          }

          IsBusy = false;
        }
      }

      async Task SaveConfiguration()
      {
        if (IsBusy == false)
        {
          IsBusy = true;

          var config  = _dK50018State.EditConfiguration;
          var prompt = await dialogs.PromptAsync(new PromptConfig { Title = Get(TextType.EntryDialogNewPresetTitle), 
            Placeholder = Get(TextType.Name), Text= config.Name});

          // Cancelling the prompt skips saving but still clears IsBusy below.
          if (prompt.Ok)
          {
            if(string.IsNullOrEmpty(prompt.Text))
            {
              await dialogs.AlertAsync(Get(TextType.NameIsEmpty), Get(TextType.Name));
            }
            else
            {
              config.Name = prompt.Text;

              // An empty Id marks a configuration that has not been stored yet, so it is added;
              // otherwise the stored entry is updated. Each path raises its matching app event.
              if (config.Id == System.Guid.Empty)
              {
                await configCollection.AddAsync(config);
                appEvent.OnEvent.Execute(AppEventType.DK50018ConfigurationAdded);
              }
              else
              {
                await configCollection.UpdateAsync(config);
                appEvent.OnEvent.Execute(AppEventType.DK50018ConfigurationUpdated);
              }

              // The board is written after the collection, so a board failure leaves the saved
              // configuration in place and only shows an alert.
              var boardResult = await dK50018State.Board.SetConfiguration(config);
              if (boardResult)
              {
                await navigationService.NavigateAsync(DK50018ViewType.ConfigurationActions);
              }
              else
              {
                await dialogs.AlertAsync(Get(TextType.BoardAddedFailed));
              }
            }
          }

          IsBusy = false;
          config = null;

        }
      }

      async Task StartAddressChanged()
      {
        if (IsNavigated)
        {
          IsBusy = true;

          _dK50018State.EditConfiguration.StartAddress = this.StartAddress;
          // 240 or less selects the short address type, so 240 is Short and 241 is Long. The same
          // number goes into both address fields, and AddressType tells the board which one
          // applies.
          if(this.StartAddress <= 240)
          {
            _dK50018State.EditConfiguration.AddressType = BoardAddressType.Short;
          }
          else
          {
            _dK50018State.EditConfiguration.AddressType = BoardAddressType.Long;
          }

          await _dK50018State.Board.SetBoardAddress(new BoardAddress()
          {
            ShortAddress = this.StartAddress,
            LongAddress = this.StartAddress,
            AddressType = _dK50018State.EditConfiguration.AddressType,
          });

          IsBusy = false;
        }
      }

      async void ProtocolChanged(bool isROCO)
      {
        if(IsNavigated)
        {
          // A toggle made while another operation is running (the address write) is remembered
          // here and written to the board and the configuration once that operation ends.
          isROCOProtocolChoose = isROCO;
          // FirstAsync completes at once when IsBusy is already false; otherwise it completes on
          // IsBusy's next false value.
          await this.WhenAnyValue(x => x.IsBusy).FirstAsync(busy => !busy);
          // Rechecked because another waiter released at the same moment may already have set
          // IsBusy.
          if (IsBusy == false)
          {
            IsBusy = true;

            // ROCO stores 0 in IsBaseAddressZ21Roco and the other protocol stores 1, the same
            // mapping that OnNavigatedTo reads back.
            if(isROCOProtocolChoose)
            {
              await _dK50018State.Board.SetCVValue((CvValue)new byte[] { 0x30, 0x00 });
              _dK50018State.EditConfiguration.IsBaseAddressZ21Roco = 0;
            }
            else if(!isROCOProtocolChoose)
            {
              await _dK50018State.Board.SetCVValue((CvValue)new byte[] { 0x30, 0x01 });
              _dK50018State.EditConfiguration.IsBaseAddressZ21Roco = 1;
            }

            IsBusy = false;
          }
        }
      }
    }

    public override async void OnNavigatedTo(INavigationParameters parameters)
    {
      base.OnNavigatedTo(parameters);

      // A saved configuration is used as it is, and the board is not read.
      if (_dK50018State.IsSavedConfiguration)
      {
        StartAddress = _dK50018State.EditConfiguration.StartAddress;
        // Values other than 0 or 1 leave ProtocolROCO unchanged.
        if(_dK50018State.EditConfiguration.IsBaseAddressZ21Roco == 0)
        {
          ProtocolROCO = true;
        }
        else if(_dK50018State.EditConfiguration.IsBaseAddressZ21Roco == 1)
        {
          ProtocolROCO = false;
        }
      }
      else
      {
        // The start address is taken from the board address, while DecoderAddress is kept
        // separately from GetDecoderAddress. A failed read (null) leaves the configuration's value.
        var result = await _dK50018State.Board.GetBoardAddress();
        if (result != null)
        {
          _dK50018State.EditConfiguration.StartAddress = result.Value;
          _dK50018State.EditConfiguration.AddressType = result.AddressType;
        }
        StartAddress = _dK50018State.EditConfiguration.StartAddress;

        var decoderResult = await _dK50018State.Board.GetDecoderAddress();
        // A Long decoder address takes LongAddress and any other non-null result takes
        // ShortAddress; a null result leaves DecoderAddress unchanged.
        if(decoderResult?.AddressType == BoardAddressType.Long)
        {
          _dK50018State.EditConfiguration.DecoderAddress = decoderResult.LongAddress;
        }
        else if (decoderResult != null)
        {
          _dK50018State.EditConfiguration.DecoderAddress = decoderResult.ShortAddress;
        }

        var protocolResult = await _dK50018State.Board.GetProtocolType();
        // A true protocol value from the board means non-ROCO (1) and false means ROCO (0); a
        // failed read leaves the toggle and the configuration as they were.
        if(protocolResult.Result == CvResultType.Success)
        {
          if(protocolResult.Value == true)
          {
            ProtocolROCO = false;
            isROCOProtocolChoose = false;
            _dK50018State.EditConfiguration.IsBaseAddressZ21Roco = 1;
          }
          else
          {
            ProtocolROCO = true;
            isROCOProtocolChoose = true;
            _dK50018State.EditConfiguration.IsBaseAddressZ21Roco = 0;
          }
          
        }
        
      }

      MaxAddress = MAX_ADDRESS_PER_OUTPUT;
      // Mirrors the loaded start address as text, so 241 becomes "241".
      EntryText = $"{this.StartAddress}";

      UpdateView();

      // Set last so that the ProtocolROCO and StartAddress assignments above, including those made
      // after awaits, are not written back to the board.
      IsNavigated = true;
    }

    public override void OnNavigatedFrom(INavigationParameters parameters)
    {
      base.OnNavigatedFrom(parameters);
      // Stops later toggles and address changes from writing to the board until the page loads
      // again.
      IsNavigated = false;
    }

    [Reactive] public string Status { get; set; }

    [Reactive] public string Action { get; set; }

    [Reactive] public int MaxAddress { get; set; }

    /// <summary>
    /// Bound to the address entry; StartAddressChangedCommand copies it into the configuration and
    /// to the board.
    /// </summary>
    [Reactive] public int StartAddress { get; set; }

    [Reactive] public string EntryText { get; set; }

    public ObservableCollection<PresetItemViewModel> ConfigItems { get; }

    public ObservableCollection<PresetItemViewModel> NewItems { get; }

    public ICommand AddressSelected { get; }

    public ICommand StartAddressChanged { get; }

    public ICommand SignalSelected { get; }

    public ICommand SaveAndConfigure { get; }

    public ICommand CancelCommand { get; }

    public ICommand PreviewCommand { get; }

    public ICommand ConfigItemSelected { get; }

    public ICommand NewItemSelected { get; }

    public ICommand StartAddressChangedCommand { get; }

    /// <summary>
    /// Every change runs ProtocolChanged through the constructor's subscription.
    /// </summary>
    [Reactive] public bool ProtocolROCO { get; set; }

    /// <summary>
    /// Rebuilds ConfigItems from the current EditConfiguration and resets NewItems; clearing first
    /// avoids duplicates when the page is revisited.
    /// </summary>
    private void UpdateView()
    {
      var newItems = _dK50018State.EditConfiguration.ToPresetItems();
      ConfigItems.Clear();
      ConfigItems.AddRange(newItems);
      UpadateAvailable();
    }

    /// <summary>
    /// NewItems always holds the whole PresetFactory.DefaultItems set, whatever the configuration
    /// already contains.
    /// </summary>
    private void UpadateAvailable()
    {
      NewItems.Clear();
      NewItems.AddRange(PresetFactory.DefaultItems);
    }
  }
}
