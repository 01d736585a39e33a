/*
 * Builds an automation from up to ten actions, a section and a name. Saving stores it locally
 * under the "ELLAVEX_Macros" key, writes it to the board, or does both. The constructor builds the
 * section choices from the board settings and wires the add, remove and save commands.
 * OnNavigatedTo can preload an automation passed under "model" and keep its Id in editId, so
 * saving replaces that record instead of inserting a new one. Each command does nothing while
 * IsBusy is set, and NumOfActions is kept equal to the number of items in ListOfCommands.
 */
using Acr.UserDialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Concurrency;
using System.Windows.Input;
using Lorlatra.Board.State;
using Lorlatra.ELLAVEX.Extentions;
using Lorlatra.ELLAVEX.Models;
using Lorlatra.ELLAVEX.State;
using Lorlatra.ELLAVEX.Types;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.State;
using Lorlatra.Layout.Types;
using Lorlatra.Layout.ViewModels;
using Prism.Navigation;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Lorlatra.ELLAVEX.ViewModels
{
    /// <summary>
    /// New automation view mode
    /// </summary>
    public class NewAutomationViewModel : ViewModel
    {
        private IBoardState _state;

        /// <summary>
        /// Id of the saved automation being edited; empty for a new one.
        /// </summary>
        private Guid editId;

        /// <summary>
        /// Create new instance
        /// </summary>
        /// <param name="navigationService">navigationService</param>
        /// <param name="appEvent">appEvent</param>
        /// <param name="state">state</param>
        /// <param name="localhost">localhost</param>
        /// <param name="dialogs">dialogs</param>
        /// <param name="ellaVexState">bleState</param>
        public NewAutomationViewModel(
            INavigationService navigationService,
            IAppEvent appEvent,
            IBoardState state,
            ILocalHost localhost,
            IUserDialogs dialogs,
            IELLAVEXState ellaVexState) : base(navigationService)
        {
            Title = LanguageProvider.Get(TextType.Automation_Developer_Title);
            CanBack = true;
            CanClose = true;
            // Closing raises the NavigateBack app event through appEvent rather than calling the
            // navigation service directly.
            CloseCommand = ReactiveCommand.Create(() =>
            {
                appEvent.OnEvent.Execute(AppEventType.NavigateBack);
            });
            _state = state;
            ListOfCommands = new ObservableCollection<AutomationActionModel>();
            // These two assignments override the false property initializers, so by default a save
            // both stores the automation and uploads it.
            SaveToMyAutomations = true;
            UploadToDevice = true;
            AddInvertedMacros = false;
            ShowText = false;
            // Sections holds Settings.Output consecutive addresses starting at Settings.Address;
            // for example, Address 16 with Output 4 gives 16, 17, 18 and 19.
            Sections = new List<ushort>();
            for (ushort i = ellaVexState.Settings.Address; i < ellaVexState.Settings.Address + ellaVexState.Settings.Output; i++)
            {
                Sections.Add(i);
            }

            // If Output is 0, the list is empty and FirstOrDefault leaves Section at 0.
            Section = Sections.FirstOrDefault();

            // Appends a default action: a switch at address 0 with Value false. Once the list
            // holds MaxActions (10) items, a press adds nothing.
            AddCommand = ReactiveCommand.Create(() =>
            {
                if (!IsBusy)
                {
                    try
                    {
                        IsBusy = true;
                        if (ListOfCommands.Count < MaxActions)
                        {
                            ListOfCommands.Add(new AutomationActionModel()
                            {
                                Address = 0,
                                Value = false,
                                MacrosType = Types.MacrosTypeEnum.MacrosTypeSwitch
                            });
                            // NumOfActions follows ListOfCommands.Count; RemoveCommand lowers it.
                            NumOfActions++;
                        }
                        IsBusy = false;
                    }
                    catch (Exception) { }
                }
            });

            // Removes the selected action, or the last action when none is selected. An empty list
            // is left unchanged.
            RemoveCommand = ReactiveCommand.Create(() =>
            {
                if (!IsBusy)
                {
                    try
                    {
                        IsBusy = true;
                        if (SelectedAction != null)
                        {
                            ListOfCommands.Remove(SelectedAction);
                            // Clearing the selection matters here: with the removed item still
                            // selected, the next press would try to remove it again, find nothing,
                            // and never fall through to removing the last item.
                            SelectedAction = null;
                        }
                        else if (ListOfCommands.Count > 0)
                        {
                            ListOfCommands.RemoveAt(ListOfCommands.Count - 1);
                        }
                        // NumOfActions is recounted from the list, so it stays correct even when
                        // nothing was removed.
                        NumOfActions = ListOfCommands.Count;
                        IsBusy = false;
                    }
                    catch
                    {
                        IsBusy = false;
                    }
                }
            });

            // Runs its checks before anything is written; the finally block clears IsBusy on every
            // exit, including the early returns after an alert.
            SaveCommand = ReactiveCommand.Create(async () =>
            {
                if (!IsBusy)
                {
                    try
                    {
                        IsBusy = true;

                        // A null or empty Name stops the save and shows an alert, and nothing is
                        // stored or uploaded.
                        if(string.IsNullOrEmpty(Name))
                        {
                            await dialogs.AlertAsync(LanguageProvider.Get(TextType.New_Automation_Name_Required));
                            return;
                        }

                        // At least one destination must be chosen, or there would be nothing to
                        // do.
                        if(!this.SaveToMyAutomations && !this.UploadToDevice)
                        {
                            await dialogs.AlertAsync("Please, select an action: Save to my automations or Upload to device, or both");
                            return;
                        }

                        bool ret = false;
                        // Id is editId, so it is Guid.Empty for a new automation. ToList gives the
                        // model its own list, although that list holds the same action objects as
                        // ListOfCommands.
                        MacrosModel  model = new MacrosModel()
                        {
                            Id = this.editId,
                            Section = this.Section,
                            Name = this.Name,
                            Actions = this.ListOfCommands.ToList(),
                            HasInvertedMacros = this.AddInvertedMacros,
                            BoardID = state.BoardInfo.BoardId
                        };

                        //Save to local Host if required
                        if (this.SaveToMyAutomations)
                        {
                            // This key has to match the one SavedAutomationsViewModel reads, or
                            // the saved automation will not show up in the list.
                            // An automation opened for editing replaces its stored record.
                            if (this.editId == Guid.Empty)
                            {
                                localhost.Insert(model, "ELLAVEX_Macros");
                            }
                            else
                            {
                                localhost.Update(model, "ELLAVEX_Macros");
                            }
                            // A local save counts as success unless an upload follows.
                            ret = true;
                        }

                        //Upload to ELLAVEX if required
                        if (this.UploadToDevice)
                        {
                            // When uploading, the board's result replaces ret. With both options
                            // on and a failed write, the error status is shown even though the
                            // local record was already saved.
                            ret = await ellaVexState.Board.WriteMacros(model);
                        }
                                                    
                        // On success the page moves to the saved automations list, which reloads
                        // its items from local storage.
                        if (ret)
                        {                            
                            this.ShowText = true;
                            this.Status = LanguageProvider.Get(TextType.New_Automation_Saved_Successfully);
                            await navigationService.NavigateAsync(ELLAVEXViewType.SavedAutomations);
                        }
                        else
                        {
                            this.ShowText = true;
                            this.Status = LanguageProvider.Get(TextType.New_Automation_Error);
                        }
                        IsBusy = false;
                    }
                    catch (Exception ex)
                    {
                        // Any exception gives the same error text as a failed board write.
                        this.ShowText = true;
                        this.Status = LanguageProvider.Get(TextType.New_Automation_Error);
                        IsBusy = false;
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                }
            });
        }

        /// <summary>
        /// A saved automation handed on under "model" (Edit in the saved automation menu) fills
        /// the fields, and saving then replaces its stored record.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            var model = parameters.GetValue<MacrosModel>("model");
            if (model != null)
            {
                // Keeping the Id makes the save take the Update branch for this record.
                editId = model.Id;
                Name = model.Name;
                Section = model.Section;
                AddInvertedMacros = model.HasInvertedMacros;
                // The list is cleared before refilling so that actions already on the page are not
                // mixed with the loaded ones. The save and upload options are not changed by
                // loading.
                ListOfCommands.Clear();
                foreach (var action in model.Actions)
                {
                    ListOfCommands.Add(action);
                }
                // The count is resynced once after the bulk add.
                NumOfActions = ListOfCommands.Count;
            }
        }

        /// <summary>
        /// ListOfCommands
        /// </summary>
        public ObservableCollection<AutomationActionModel> ListOfCommands { get; }
                
        /// <summary>
        /// Add command
        /// </summary>
        public ICommand AddCommand { get; }

        /// <summary>
        /// Remove command
        /// </summary>
        public ICommand RemoveCommand { get; }

        /// <summary>
        /// Save command
        /// </summary>
        public ICommand SaveCommand { get; }

        /// <summary>
        /// Text Visible
        /// </summary>
        [Reactive] public bool ShowText { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        [Reactive] public string Status { get; set; }

        /// <summary>
        /// Action
        /// </summary>
        [Reactive] public string Action { get; set; }
        
        /// <summary>
        /// Number of Actions
        /// </summary>
        [Reactive] public int NumOfActions { get; set; } = 0;

        /// <summary>
        /// Max actions
        /// </summary>
        public int MaxActions { get; } = 10;

        /// <summary>
        /// Max sensitivity
        /// </summary>
        public int MaxSensitivity { get; } = 31;

        /// <summary>
        /// Can reset command
        /// </summary>
        [Reactive] public bool CanReset { get; set; } = false;

        /// <summary>
        /// Min Address
        /// </summary>
        public int MinAddress { get; } = 0;

        /// <summary>
        /// Max Address
        /// </summary>
        public int MaxAddress { get; } = 2048;

        /// <summary>
        /// Add Inverted Macros
        /// </summary>
        [Reactive] public bool AddInvertedMacros { get; set; } = false;
                
        /// <summary>
        /// Add to Saved Automations
        /// </summary>
        [Reactive] public bool SaveToMyAutomations { get; set; } = false;

        /// <summary>
        /// Upload to device
        /// </summary>
        [Reactive] public bool UploadToDevice { get; set; } = false;
                
        /// <summary>
        /// On SelectedItem Changed
        /// </summary>
        [Reactive] public  AutomationActionModel SelectedAction { get; set; }

        /// <summary>
        /// Get/set list of sections
        /// </summary>
        [Reactive] public List<ushort> Sections { get; set; }

        /// <summary>
        /// Get/set selected section
        /// </summary>
        [Reactive] public ushort Section { get; set; }

        /// <summary>
        /// Get/set automation name
        /// </summary>
        [Reactive] public string Name { get; set; }
    }
}
