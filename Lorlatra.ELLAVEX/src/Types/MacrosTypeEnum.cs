namespace Lorlatra.ELLAVEX.Types
{
    /// <summary>
    /// Kind of a stored macro; zero means empty and carries no data.
    /// </summary>
    public enum MacrosTypeEnum
    {
        MacrosTypeEmpty = 0, ///< Macro has no data - should not be used
        MacrosTypeSwitch,    ///< Turnout or signal
        MacrosTypeFunction,  ///< locomotive function
        MacrosTypeLink       ///< link to a macro
    }
}
