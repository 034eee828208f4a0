/*
 * Reports whether the device currently has an internet connection.
 */
namespace Ralmevik.SAL.Interfaces
{
    public interface IConnectionStatusProvider
    {
        bool IsConnectedToInternet();
    }
}
