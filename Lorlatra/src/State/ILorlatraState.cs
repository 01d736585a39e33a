namespace Lorlatra.State
{
    /// <summary>
    /// The main app's shared state; registered as a singleton with LorlatraState.
    /// </summary>
    public interface ILorlatraState
    {
    }
}
