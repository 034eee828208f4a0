namespace Ralmevik.SAL.Interfaces
{
    /// <summary>
    /// Marks the SAL's REST clients, so the app can register every one against its interfaces.
    /// </summary>
    public interface IClient
    {
    }
}
