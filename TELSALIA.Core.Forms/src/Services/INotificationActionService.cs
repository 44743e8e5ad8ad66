/*
 * Contract for triggering an action identified by a string.
 */
namespace TELSALIA.Core.Forms.Services
{
    public interface INotificationActionService
    {
        void TriggerAction (string action);
    }
}
