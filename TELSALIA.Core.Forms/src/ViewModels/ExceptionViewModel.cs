/*
 * Holds what an error page binds to: the exception, commands to retry, abort or log out, an abort
 * signal and texts by key.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using TELSALIA.Library;

namespace TELSALIA.Core.Forms.ViewModels
{
	/// <summary>
	/// The model of the error pages.
	/// </summary>
	public class ExceptionViewModel : BaseViewModel<ExceptionViewModel>
	{
		readonly Dictionary<string, string> texts = new Dictionary<string, string>();

		public Exception Exception { get; set; }
		public Signal AbortSignal { get; set; }
		public ICommand RetryCommand { get; set; }
		public ICommand AbortCommand { get; set; }
		public ICommand LogoutCommand { get; set; }
		public bool CanLogout { get; set; }

		/// <summary>
		/// The page's texts by key.
		/// </summary>
		public string this[string key]
		{
			// An unknown key yields null instead of throwing.
			get { return texts.TryGetValue(key, out var text) ? text : null; }
			// Setting a key again replaces its text.
			set { texts[key] = value; }
		}
	}
}
