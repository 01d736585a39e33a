/*
 * Lists the view kinds; with no explicit values each member takes its declaration position,
 * Navigation being 0 and DecoderAddress 26, so inserting a member shifts every later number.
 */
namespace Lorlatra.DK50018.Types;
public enum DK50018ViewType
{
    Navigation,
    Main,
    PresetConfiguration,
    SignalConfiguration,
    SelectOutputs,
    OutputConfiguration,
    SwitchBoard,
    CustomPreset,
    CustomConfiguration,
    OutputsConfiguration,
    EffectsConfiguration,
    SavedConfigurations,
    PresetList,
    ResetDefault,
    Configure,
    DK50018,
    PreviewOutputs,
    OutputsBindings,
    AddressConfiguration,
    ConfigurationActions,
    SignalParameters,
    SwitchConfiguration,
    PresetSignal,
    BoardAddress,
    Help,
    PresetCVValues,
    DecoderAddress
}
