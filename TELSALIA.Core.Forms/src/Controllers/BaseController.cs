using System;
using System.Threading.Tasks;
using TELSALIA.Core.Forms.Interfaces;
using TELSALIA.Core.Forms.ViewModels;
using TELSALIA.Data.CMS.Exceptions;
using TELSALIA.Library.Interfaces;
using TELSALIA.Library;
using TELSALIA.Library.Services;
using TELSALIA.Core.Forms.Classes;
using System.Linq;
using Xamarin.Forms;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using TELSALIA.Core.Forms.Services;

namespace TELSALIA.Core.Forms.Controllers
{
	public class BaseController : IBaseController
	{
		protected Type viewControllerType = null;
		protected INavigationService navigation = null;

		public static Page CurrentPage = null;
		public static BaseController CurrentController = null;

		protected static bool canAppearing = true;

		/// <summary>
		/// Gets called when a view is created
		/// </summary>
		public static ViewCreatedHandler ViewCreated;

		public event EventHandler LayoutChanged;
		public event EventHandler Disappearing;
		public event EventHandler Appearing;

		/// <summary>
		/// Called when a view is appearing
		/// </summary>
		public virtual void OnAppearing()
		{
			// These static fields hold whichever controller appeared last, across all controllers.
			CurrentPage = View;
			CurrentController = this;
			if (Appearing != null) Appearing(this, new EventArgs());
		}

		/// <summary>
		/// Called when a view is disappearing 
		/// </summary>
		public virtual void OnDisappearing()
		{
			// These are cleared only when this controller is still the current one, so a page that
			// appeared before this one disappeared stays current.
			if (CurrentController == this)
			{
				CurrentPage = null;
				CurrentController = null;
			}
			if (Disappearing != null) Disappearing(this, new EventArgs());
		}

		/// <summary>
		/// Contains the view of this controller
		/// </summary>
		public Page View { get; internal set; }

		/// <summary>
		/// Contains the dependency injection kernel
		/// </summary>
		public IKernel Kernel { get { return (Xamarin.Forms.Application.Current as IApp).Kernel; } }

		/// <summary>
		/// Contains the navigation service 
		/// </summary>
		public INavigationService Navigation { get { return navigation; } set { navigation = value; } }

		/// <summary>
		/// Contains the analytics service
		/// </summary>		
		public IAnalyticsService Analytics { get { return Kernel.Get<IAnalyticsService>(); } }

		/// <summary>
		/// Contains the locale service
		/// </summary>
		public ILocaleManager LocaleManager { get { return Kernel.Get<ILocaleManager>(); } }

		/// <summary>
		/// Contains the files service
		/// </summary>
		public IFilesService Files { get { return Kernel.Get<IFilesService>(); } }

		/// <summary>
		/// Contains the app 
		/// </summary>
		public IApp App { get { return Xamarin.Forms.Application.Current as IApp; } }

		/// <summary>
		/// Find a controls by its name from the page 
		/// </summary>
		/// <param name="name"> Name of the control that should be searched </param>
		/// <returns></returns>
		public bool Focus(string name)
		{
			return View.FindByName<View>(name).Focus();
		}

		/// <summary>
		/// Displays an alert to the user 
		/// </summary>
		/// <param name="title">The title of the alert</param>
		/// <param name="message">The message that should be displayed</param>
		/// <param name="cancel">The title of the cancell button</param>
		/// <returns></returns>
		public Task DisplayAlert(string title, string message, string cancel = "OK")
		{
			return View.DisplayAlert(title, message, cancel);
		}

		/// <summary>
		/// Displays an alert to the user with a accept or cancel button
		/// </summary>
		/// <param name="title">The title of the alert that should be displayed</param>
		/// <param name="message">The message that should be displayed</param>
		/// <param name="accept">The title of the accept button</param>
		/// <param name="cancel">The title of the cancel button</param>
		/// <returns></returns>
		public Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
		{
			return View.DisplayAlert(title, message, accept, cancel);
		}

		/// <summary>
		/// Displays an alert to the user with a y and no button 
		/// </summary>
		/// <param name="title">The title of the alert that should be displayed</param>
		/// <param name="message">The message that should be displayed</param>
		/// <param name="accept">The title of the accept button</param>
		/// <param name="cancel">The title of the cancel button</param>
		/// <returns></returns>
		public Task<bool> DisplayQuery(string title, string message, string accept = null, string cancel = null)
		{
			// Localized yes and no texts are used when no button titles are given.
			if (accept == null) accept = SELTARIX.Locale.Texts._("Ja");
			if (cancel == null) cancel = SELTARIX.Locale.Texts._("Nein");
			return View.DisplayAlert(title, message, accept, cancel);
		}

		/// <summary>
		/// Displays an action sheet to the user 
		/// </summary>
		/// <param name="title">The title of the action sheet</param>
		/// <param name="cancel">Title of the cancel button</param>
		/// <param name="destruction">Title of the destruction button</param>
		/// <param name="buttons">Titles of the buttons that should be displayed </param>
		/// <returns></returns>
		public Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons)
		{
			return View.DisplayActionSheet(title, cancel, destruction, buttons);
		}

		/// <summary>
		/// Displays an action sheet to the user 
		/// </summary>
		/// <param name="title">The title of the action sheet</param>
		/// <param name="cancel">Title of the cancel button</param>
		/// <param name="destruction">Title of the destruction button</param>
		/// <param name="buttons">Titles of the buttons that should be displayed </param>
		/// <returns></returns>
		public async Task<int> DisplayActionSheetChosen(string title, string cancel, string destruction, params string[] buttons)
		{
			var result = await View.DisplayActionSheet(title, cancel, destruction, buttons);
			var counter = 0;
			// The result is the index of the chosen title within buttons. Cancel, destruction or
			// dismissal gives -1. With duplicate titles the first index wins, so for buttons
			// {"A","B","A"} choosing the last "A" returns 0.
			foreach (var button in buttons)
			{
				if (button == result) return counter;
				counter++;
			}
			return -1;
		}

		/// <summary>
		/// Displays an action sheet to the user 
		/// </summary>
		/// <param name="title">The title of the action sheet</param>
		/// <param name="cancel">Title of the cancel button</param>
		/// <param name="destruction">Title of the destruction button</param>
		/// <param name="buttons">Titles of the buttons that should be displayed </param>
		/// <returns></returns>
		public async Task<int> DisplayActionSheetChosen(string title, string cancel, params string[] buttons)
		{
			var result = await View.DisplayActionSheet(title, cancel, null, buttons);
			var counter = 0;
			// The result is the index within buttons; cancel or dismissal gives -1, and duplicate
			// titles map to the first index.
			foreach (var button in buttons)
			{
				if (button == result) return counter;
				counter++;
			}
			return -1;
		}

		/// <summary>
		/// Creates a new page with a given content and viewmodel
		/// </summary>
		/// <param name="model">The model that the content should bind to </param>
		/// <param name="viewName">Name of the content that should be displayed</param>
		/// <returns></returns>
		public virtual Page Page(object model = null, [CallerMemberName] string viewName = "", string title = null, ImageSource icon = null, Behavior[] behaviors = null)
		{

			// PageTitle is set before the view is built and bound, and it is set to null when no
			// title is given.
			if (model is BasePageViewModel) (model as BasePageViewModel).PageTitle = title;
			if (model is BaseViewModel) (model as BaseViewModel).Controller = this;
			var view = findView(model, viewName);
			if (!string.IsNullOrEmpty(title)) view.Title = title;
			if (icon != null) view.IconImageSource = icon;
			if (behaviors != null)
			{
				foreach (var behavior in behaviors) view.Behaviors.Add(behavior);
			}
			return view;
		}


		/// <summary>
		/// Searches the view in the app
		/// </summary>
		/// <param name="viewName">Name of the view that should be loaded</param>
		/// <returns></returns>
		protected Page findView(object model, [CallerMemberName] string viewName = "")
		{
			// An explicit viewControllerType takes precedence over the runtime type. Removing
			// "Controller" and the generic arity suffix gives the view folder name, for example
			// "OrderController`1" becomes "Order".
			string controllerName = (viewControllerType ?? GetType()).Name.Replace("Controller", null).Replace("`1", null);
			var type = ViewEngine.Resolve(controllerName, viewName);
			Page view = Activator.CreateInstance(type) as Page;
			if (view.Resources == null) view.Resources = new ResourceDictionary();
			// GetTabbedPage reads this key to find the controller that owns a tab page.
			view.Resources.Add("controllerinstance", this);
			// This uses the runtime type even when viewControllerType is set, so it can differ
			// from the name used to resolve the view.
			view.Resources.Add("controller", GetType().Name.Replace("Controller", null).Replace("`1", null));
			view.Resources.Add("action", viewName);
			view.BindingContext = model;
			if (LayoutChanged != null) view.LayoutChanged += (sender, e) => LayoutChanged(sender, e);
			if(Disappearing != null) view.Disappearing += (sender, e) => OnDisappearing();
			// The Appearing hook is attached only if Appearing already has a subscriber when the
			// page is built. IfAppears and the TryIfAppears methods therefore have to be called
			// before Page or findView, or OnAppearing is never raised from this page. The same
			// timing applies to Disappearing and LayoutChanged above.
			if (Appearing != null && canAppearing) view.Appearing += (sender, e) => OnAppearing();
			// Pages pushed on top of this one show a back button with no text.
			NavigationPage.SetBackButtonTitle(view, "");
			// View always refers to the most recently built page, and the Display and Focus
			// methods act on it.
			View = view;
			if (ViewCreated != null) ViewCreated(this, new ViewEventArgs { Model = model, View = view, ViewName = viewName });
			return view;
		}

		/// <summary>
		/// Executes the action and handles exceptions by displaying them to the user
		/// </summary>
		/// <param name="action"></param>
		public async Task Try(Func<Task> action)
		{
			// The loop runs the action again until it succeeds or the error page sets the abort
			// signal. Without navigation the alert is shown once and the loop ends.
			Signal abortSignal = new Signal();
			bool finished = false;
			do
			{
				try
				{
					await action();
					finished = true;
				}
				catch (Exception e)
				{
					Analytics.SendCrashReport(e);
					if (navigation == null)
					{
						await DisplayAlert("Fehler", e.Message, "OK");
						finished = true;
					}
					else await Navigation.WaitForModalPage<ErrorController>(m => m.Exception(e, abortSignal));
				}
			}
			while (!finished && !abortSignal.IsSet);
		}

		/// <summary>
		/// Executes the action and handles exceptions by displaying them to the user
		/// </summary>
		/// <param name="action"></param>
		public async Task TryAndIgnore(Func<Task> action, int retries = 5)
		{
			Signal abortSignal = new Signal();
			int retryCount = 0;
			bool finished = false;
			do
			{
				try
				{
					await action();
					finished = true;
				}
				catch (Exception e)
				{
					if (retryCount++ > retries)
					{
						// With navigation, an invalid-token message first shows a token error page
						// and then the general error page, both with the same abort signal.
						if (navigation != null && e.Message.Contains("Token invalid")) await Navigation.WaitForModalPage<ErrorController>(m => m.Exception(new WrongTokenException(), abortSignal));
						// Connection errors are shown to the user but not sent as crash reports.
						if (!(e is NotConnectedException)) Analytics.SendCrashReport(e);
						if (navigation == null)
						{
							await DisplayAlert("Fehler", e.Message, "OK");
							finished = true;
						}
						else await Navigation.WaitForModalPage<ErrorController>(m => m.Exception(e, abortSignal));
					}
				}
			}
			while (!finished && !abortSignal.IsSet);
		}

		/// <summary>
		/// Executes the action and handles exceptions by displaying them to the user
		/// </summary>
		/// <param name="action"></param>
		public async void Try(Action action)
		{
			Signal abortSignal = new Signal();
			bool finished = false;
			do
			{
				try
				{
					action();
					finished = true;
				}
				catch (Exception e)
				{
					Analytics.SendCrashReport(e);
					if (navigation == null)
					{
						await DisplayAlert("Fehler", e.Message, "OK");
						finished = true;
					}
					else await Navigation.WaitForModalPage<ErrorController>(m => m.Exception(e, abortSignal));
				}
			}
			while (!finished && !abortSignal.IsSet);
		}


		/// <summary>
		/// Executes the action and handles exceptions by displaying them to the user
		/// </summary>
		/// <param name="action"></param>
		public async Task<T> Try<T>(Func<Task<T>> action)
		{
			// Without navigation, the alert sets the abort signal, so the loop ends after one alert.
			// When the abort signal is set, default(T) is returned.
			Signal abortSignal = new Signal();
			do
			{
				try
				{
					return await action();
				}
				catch (Exception e)
				{
					Analytics.SendCrashReport(e);
					if (navigation == null)
					{
						await DisplayAlert("Fehler", e.Message, "OK");
						abortSignal.Set();
					}
					else await Navigation.WaitForModalPage<ErrorController>(m => m.Exception(e, abortSignal));
				}
			}
			while (!abortSignal.IsSet);
			return default(T);
		}

		/// <summary>
		/// Executes the action and handles exceptions by displaying them to the user 
		/// </summary>
		/// <param name="action">Action that should be executed</param>
		/// <returns></returns>
		public async Task<bool> TryOrAbort(Func<Task> action)
		{
			Signal abortSignal = new Signal();
			bool finished = false;
			do
			{
				try
				{
					await action();
					finished = true;
				}
				catch (Exception e)
				{
					Analytics.SendCrashReport(e);
					if (navigation == null)
					{
						await DisplayAlert("Fehler", e.Message, "OK");
						finished = true;
						abortSignal.Set();
					}
					else
					{
						await Navigation.WaitForModalPage<ErrorController>(m => m.Exception(e, abortSignal));
					}
				}
			}
			while (!finished && !abortSignal.IsSet);
			// This returns false when the user aborted or when the failure was shown in the
			// navigation-less alert.
			return !abortSignal.IsSet;
		}

		/// <summary>
		/// Executes the action and handles exceptions by displaying them to the user 
		/// </summary>
		/// <param name="action">Action that should be executed</param>
		/// <returns></returns>
		public async void TryOrAbort(Action action)
		{
			var abortSignal = new Signal();
			var finished = false;
			do
			{
				try
				{
					action();
					finished = true;
				}
				catch (Exception e)
				{
					Analytics.SendCrashReport(e);
					if (navigation == null)
					{
						await DisplayAlert("Fehler", e.Message, "OK");
						finished = true;
					}
					else
					{
						await Navigation.WaitForModalPage<ErrorController>(m => m.Exception(e, abortSignal));
					}
				}
			}
			while (!finished && !abortSignal.IsSet);
		}


		/// <summary>
		/// Executes the action and handles exceptions by displaying them to the user 
		/// </summary>
		/// <param name="action">Action that should be executed</param>
		/// <returns></returns>
		public async Task<T> TryOrAbort<T>(Func<Task<T>> action)
		{
			Signal abortSignal = new Signal();
			T result = default(T);
			bool finished = false;
			do
			{
				try
				{
					result = await action();
					finished = true;
				}
				catch (Exception e)
				{
					Analytics.SendCrashReport(e);
					if (navigation == null)
					{
						await DisplayAlert("Fehler", e.Message, "OK");
						finished = true;
					}
					else
					{
						await Navigation.WaitForModalPage<ErrorController>(m => m.Exception(e, abortSignal));
					}
				}
			}
			while (!finished && !abortSignal.IsSet);
			// After a navigation-less failure, result was never assigned, so default(T) is
			// returned even though this branch reports no abort.
			return !abortSignal.IsSet ? result : default(T);
		}

		public void IfAppears(Func<Task> action)
		{
			bool appeared = false;
			// The flag is captured per registration, so the action runs only on the first
			// appearance. Later appearances skip it, but the handler stays subscribed.
			Appearing += async (s, e) =>
			{
				if (appeared) return;
				appeared = true;
				await action();
			};
		}

		/// <summary>
		/// Executes a function if the controller appears 
		/// </summary>
		/// <param name="action">Function that should be executed</param>
		/// <returns></returns>
		public void TryIfAppears(Func<Task> action)
		{
			bool appeared = false;
			Appearing += async (s, e) =>
			{
				if (appeared) return;
				appeared = true;
				await Try(async () =>
				{
					await action();
				});
			};
		}

		/// <summary>
		/// Executes a function if the controller appears 
		/// </summary>
		/// <param name="action">Function that should be executed</param>
		/// <returns></returns>
		public void TryIfAppears(Action action)
		{
			bool appeared = false;
			Appearing += (s, e) =>
			{
				if (appeared) return;
				appeared = true;
				action();
			};
		}

		/// <summary>
		/// Executes a function if the controller appears 
		/// </summary>
		/// <param name="action">Function that should be executed</param>
		/// <returns></returns>
		public void TryAlwaysIfAppears(Func<Task> action)
		{
			// This runs on every appearance, with no once-only flag.
			Appearing += async (s, e) =>
			{
				await Try(async () =>
				{
					await action();
				});
			};
		}

		/// <summary>
		/// Executes a function if the controller appears 
		/// </summary>
		/// <param name="action">Function that should be executed</param>
		/// <returns></returns>
		public void TryIfAppearsAndIgnore(Func<Task> action)
		{
			bool appeared = false;
			Appearing += async (s, e) =>
			{
				if (appeared) return;
				appeared = true;
				await TryAndIgnore(async () =>
				{
					await action();
				});
			};
		}

		/// <summary>
		/// Executes a function if the controller appears 
		/// </summary>
		/// <param name="firstAction">First function that should be executed</param>
		/// <param name="nextAction">Next function that should be executed</param>
		/// <returns></returns>
		public void TryIfAppears(Func<Task> firstAction, Func<Task> nextAction)
		{
			bool appeared = false;
			// The first appearance runs firstAction and every later appearance runs nextAction,
			// each wrapped in Try.
			Appearing += async (s, e) =>
			{
				if (appeared)
				{
					await Try(async () =>
					{
						await nextAction();
					});
				}
				else
				{
					appeared = true;
					await Try(async () =>
					{
						await firstAction();
					});
				}
			};
		}

		/// <summary>
		/// Creates a page and contains the controller for the page in a parameter
		/// </summary>
		/// <typeparam name="T"> Type of the controller</typeparam>
		/// <param name="pageFunc"> Function that should create the page </param>
		/// <param name="controller"> The controller where the result is written to </param>
		/// <returns></returns>
		public static Page GetPage<T>(Func<T, Page> pageFunc, out T controller) where T : IBaseController
		{
			controller = createController<T>();
			// The return value of pageFunc is ignored; the page comes from controller.View, which
			// findView sets.
			pageFunc(controller);
			return controller.View;
		}

		/// <summary>
		/// Creates a page and contains the controller for the page in a parameter
		/// </summary>
		/// <typeparam name="T"> Type of the controller</typeparam>
		/// <param name="pageFunc"> Function that should create the page</param>
		/// <returns></returns>
		public static Page GetPage<T>(Func<T, Page> pageFunc) where T : BaseController, new()
		{
			T controller;
			return GetPage(pageFunc, out controller);
		}

		/// <summary>
		/// Creates the controller 
		/// </summary>
		/// <typeparam name="T">Data type of the controller</typeparam>
		/// <returns></returns>
		protected static T createController<T>()
		{
			// An interface type is resolved from the kernel; any other type needs a public
			// parameterless constructor.
			if (typeof(T).IsInterface)
			{
				return (Xamarin.Forms.Application.Current as IApp).Kernel.Get<T>();
			}
			else return Activator.CreateInstance<T>();
		}

		/// <summary>
		/// Creates a new navigation page with a root page and a controller that you can get as a out parameter. 
		/// The just created navigationcontroller will be bind to the controller.
		/// </summary>
		/// <typeparam name="T">Data type of the controller</typeparam>
		/// <param name="pageFunc">Function that should create a page</param>
		/// <param name="controller">Variable that should contain the controller</param>
		/// <returns></returns>
		public static Page GetNavigationPage<T>(Func<T, Page> pageFunc, out T controller, ImageSource icon = null) where T : IBaseController
		{
			controller = createController<T>();
			pageFunc(controller);
			var result = new NavigationPage(controller.View);
			result.Title = controller.View.Title;
			result.IconImageSource = icon ?? controller.View.IconImageSource;
			// The navigation service is bound to the Xamarin navigation of this new
			// NavigationPage, so pushes go onto its stack. It is assigned after pageFunc has run,
			// so Navigation is not yet set while the page is being built.
			controller.Navigation = (Xamarin.Forms.Application.Current as IApp).Kernel.Get<INavigationService>("INavigation", new Dictionary<string, object> { { "xamarinFormsNavigation", result.Navigation } });
			if (controller.Navigation == null) throw new Exception("No Navigation found");
			return result;
		}


		/// <summary>
		/// Creates a new Navigation page with a root page
		/// </summary>
		/// <typeparam name="T">Data type of the page</typeparam>
		/// <param name="pageFunc">Function that should create a page</param>
		/// <returns></returns>
		public static Page GetNavigationPage<T>(Func<T, Page> pageFunc, ImageSource icon = null) where T : IBaseController
		{
			T controller;
			return GetNavigationPage(pageFunc, out controller, icon);
		}

		/// <summary>
		/// Creates a new navigation page with a root page and a navigation service that you can get as a out parameter.
		/// The just created page will be bind to the navigationservice.
		/// </summary>
		/// <typeparam name="T">Data type of the page</typeparam>
		/// <param name="pageFunc">Function that should create a page</param>
		/// <param name="navigationService">A navigationservice that should contain the just created navigationpage</param>
		/// <returns></returns>
		public static Page GetNavigationPage<T>(Func<T, Page> pageFunc, out INavigationService navigationService, ImageSource icon = null) where T : IBaseController
		{
			T controller;
			var result = GetNavigationPage(pageFunc, out controller, icon);
			navigationService = controller.Navigation;
			return result;
		}


		public static Page GetNavigationPage<T>(Func<T, Page> pageFunc, out INavigationService navigationService, out T controller, ImageSource icon = null) where T : IBaseController
		{
			var result = GetNavigationPage(pageFunc, out controller, icon);
			navigationService = controller.Navigation;
			return result;
		}

		public static TabbedPage GetTabbedPage(params Func<Page>[] pageFuncs)
		{
			var result = new TabbedPage();
			foreach (var pageFunc in pageFuncs)
			{
				try
				{
					// While canAppearing is false, findView does not attach OnAppearing to the
					// page's Appearing event. Tab pages are instead activated through
					// CurrentPageChanged below, so OnAppearing does not run twice on a tab switch.
					// The finally block restores the flag even when pageFunc throws.
					canAppearing = false;
					var page = pageFunc();
					result.Children.Add(page);
				}
				finally
				{
					canAppearing = true;
				}
			}
			result.CurrentPageChanged += (s, e) =>
			{
				if (result.CurrentPage != null)
				{
					// The controller is read from the "controllerinstance" resource that findView
					// stores. For a tab that wraps a NavigationPage, the key is looked up on its
					// root page.
					var controller = result.CurrentPage is NavigationPage && (result.CurrentPage as NavigationPage).RootPage.Resources.ContainsKey("controllerinstance") ? (result.CurrentPage as NavigationPage).RootPage.Resources["controllerinstance"] as BaseController : result.CurrentPage.Resources["controllerinstance"] as BaseController;
					if (controller != null) controller.OnAppearing();
				}
			};
			// Setting CurrentPage to null first makes the next assignment a real change, so
			// CurrentPageChanged fires for the first tab. That is what calls its controller's
			// OnAppearing, since the Appearing hooks were left off while the tabs were built.
			result.CurrentPage = null;
			result.CurrentPage = result.Children.First();
			return result;
		}

		/// <summary>
		/// Creates a new navigation page with a root page and a navigation service that you can get as a out parameter.
		/// The just created page will be bind to the navigationservice.
		/// </summary>
		/// <typeparam name="T">Data type of the page</typeparam>
		/// <param name="pageFunc">Function that should create a page</param>
		/// <param name="navigationService">Is an out variable that should contain a navigationservice</param>
		/// <returns></returns>
		public static Page GetNavigationPage<T>(Func<T, Page> pageFunc, out INavigationService navigationService) where T : IBaseController
		{
			T controller;
			var result = GetNavigationPage(pageFunc, out controller);
			navigationService = controller.Navigation;
			return result;
		}
	}
}
