/*
 * Event data that carries a page together with its model and its view name.
 */
using System;
using Xamarin.Forms;

namespace TELSALIA.Core.Forms.Controllers
{
	public class ViewEventArgs : EventArgs
	{
		public object Model { get; set; }
		public Page View { get; set; }
		public string ViewName { get; set; }
	}
}
