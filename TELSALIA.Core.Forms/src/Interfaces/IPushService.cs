/*
 * Push contract that accepts incoming messages through MessageReceived and exposes a NewMessage
 * event for subscribers.
 */
namespace TELSALIA.Core.Forms.Interfaces
{
	public interface IPushService
	{
		event PushMessageEventHandler NewMessage;
		void MessageReceived (PushMessage message);
	}
}
