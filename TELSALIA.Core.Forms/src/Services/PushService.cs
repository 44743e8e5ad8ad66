/*
 * Passes each received push message on to NewMessage subscribers, and does nothing when there are
 * none.
 */
namespace TELSALIA.Core.Forms.Services
{
	using TELSALIA.Core.Forms.Interfaces;

	public class PushService : IPushService
	{
		public event PushMessageEventHandler NewMessage;

		public void MessageReceived(PushMessage message)
		{
			NewMessage?.Invoke(this, message, null);
		}
	}
}
