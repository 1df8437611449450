/*
 * Contract with a parameterless pair of methods that register and unregister notifications.
 */
namespace DravaLio.Core.Services
{
    public interface INotificationHub
    {

        void Register();

        void Unregister();
    }
}
