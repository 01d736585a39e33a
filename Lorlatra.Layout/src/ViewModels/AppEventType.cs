/*
 * Names the kinds of application events: lifecycle (start, resume, sleep), account, board,
 * configuration, modal and navigation events. The enum holds no logic, only names whose numeric
 * values follow declaration order.
 */
using Lorlatra.Layout.State;

namespace Lorlatra.Layout.ViewModels
{
    /// <summary>
    /// Events passed through IAppEvent; adding members at the end keeps existing numeric values
    /// stable.
    /// </summary>
    public enum AppEventType
    {
        /// <summary>
        /// Start has no explicit value and comes first, so it is 0, and each later member adds one.
        /// Resume is therefore 1, and OpenedSignIn, the last, is 41.
        /// </summary>
        Start,
        Resume,
        Sleep,
        RegistrationCanceled,
        AccountRegistered,
        BoardSelected,
        OpenSwitchBoard,
        OpenMainSwitchBoard,
        BoardAdded,
        BoardClose,
        AccountSignedIn,
        BoardInfoUpdated,
        BoardInfoAdded,
        DK50018ConfigurationRemoved,
        DK50018ConfigurationAdded,
        DK50018ConfigurationUpdated,
        BoardInfoRemoved,
        BoardInfoAddedFromNfc,
        AccountSignOut,
        MainNavigatedTo,
        ConnectToBoard,
        SignIn,
        NavigateSelectedBoardInfo,
        SelectBoardItem,
        NavigateMainPageFromSettings,
        OkPressed,
        SignInModal,
        CancelModal,
        Rename,
        MyDevices,
        Close,
        ScanningCanceled,
        Navigating,
        CloseConfig,
        Application,
        NavFlyOut,
        AdjustOutputSettingsClose,
        ResetApp,
        CloseMenu,
        NavigateBack,
        Initialize,
        OpenedSignIn
    }
}
