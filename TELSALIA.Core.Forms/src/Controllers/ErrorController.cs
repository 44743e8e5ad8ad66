/*
 * Builds an error page for an exception: reports the crash unless its exact type is
 * NotConnectedException, fills a view model with the exception, retry, abort and logout commands
 * and texts, then classifies the error as "Connection", "WrongToken" or "Exception" for Page.
 */
using System;
using TELSALIA.Library.Interfaces;
using TELSALIA.Library;
using TELSALIA.Core.Forms.ViewModels;
using SELTARIX.Locale;
using TELSALIA.Data.CMS.Exceptions;
using Xamarin.Forms;

namespace TELSALIA.Core.Forms.Controllers
{
	public class ErrorController : BaseController
	{
		public Page Exception(Exception e, Signal abortSignal = null)
		{
			// The exact type check means subclasses of NotConnectedException are still reported,
			// though the later is check classifies them as Connection.
			if (e.GetType() != typeof(NotConnectedException))
				Analytics.SendCrashReport(e);

			IConnectedApp app = Application.Current as IConnectedApp;

			string type = "Exception";

			ExceptionViewModel vm = new ExceptionViewModel();
			vm.Exception = e;
			vm.AbortSignal = abortSignal;
			// Retry only closes the modal page; it does not rerun the failed action.
			vm.RetryCommand = new Command(async m => await Navigation.PopModalAsync());
			// Without an abort signal (the default null), cancel only closes the modal page.
			vm.AbortCommand = new Command(async m => { abortSignal?.Set(); await Navigation.PopModalAsync(); } );
			vm.LogoutCommand = new Command(m => { app.Logout(); });
			// Application.Current may not implement IConnectedApp, which leaves app null, and then
			// CanLogout is false.
			vm.CanLogout = app != null;

			vm["strErrorWhileconnection"] = Texts._("Während der Verbindung ist ein Fehler aufgetreten");
			vm["strErrorWhileAction"] = Texts._("Bei der Aktion ist ein Fehler aufgetreten");
			vm["strServiceDepartmentInformed"] = Texts._("Unsere Serviceabteilung wurde bereits über den Fehler informiert.");
			vm["strTryAgain"] = Texts._("Erneut versuchen");
			vm["strLogout"] = Texts._("Abmelden");
			vm["strAbort"] = Texts._("Abbrechen");
			vm["strAreYouOffline"] = Texts._("Sind Sie offline?");
			// These texts end with a newline, so concatenating them gives one tip per line.
			vm["strTryThis"] = Texts._("Versuchen Sie folgendes:") + Environment.NewLine;
			vm["strDeactivateFlightMode"] = Texts._("Flugmodus ausschalten") + Environment.NewLine;
			vm["strActiveConnection"] = Texts._("Mobile Daten oder WLAN aktivieren") + Environment.NewLine;
			vm["strChecksignal"] = Texts._("Signal an Ihrem Standort prüfen") + Environment.NewLine;


			if (e is NotConnectedException) type = "Connection";
			else if (e is WrongTokenException) type = "WrongToken";
			else // Check server errors
			{
				// For example, an HttpRequestException whose message includes "Internal Server
				// Error" keeps the type Exception, while other HTTP failures count as Connection.
				if (e is System.Net.Http.HttpRequestException)
				{
					if (!e.Message.Contains("Server Error"))
						type = "Connection";
				}

				if (e.Message.Contains("Unable to read data from the transport connection"))
					type = "Connection";
			}

			return Page(vm, type);
		}
	}
}
