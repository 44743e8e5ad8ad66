/*
 * Event handler signature that carries the sender, a PushMessage and EventArgs.
 */
using System;

namespace TELSALIA.Core.Forms.Interfaces
{
	public delegate void PushMessageEventHandler (object sender, PushMessage message, EventArgs e);
}
