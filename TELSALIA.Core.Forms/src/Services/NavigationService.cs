/*
 * Wraps a Xamarin.Forms INavigation so that controllers can open, replace and close pages. Each
 * navigation call first creates a controller of the requested type and gives it this service as
 * its Navigation. It then passes the controller to a caller-supplied function, which returns the
 * page to show. After changes to the main stack (not the modal stack), it raises CanGoBackChanged
 * so that bindings re-read CanGoBack. A separate stack of forward commands lets callers queue work
 * that PushForward runs later, taking the last added command first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using TELSALIA.Core.Forms.Interfaces;
using TELSALIA.Library.Interfaces;
using Xamarin.Forms;

namespace TELSALIA.Core.Forms.Services
{
	/// <summary>
	/// The navigation of the controllers over a Xamarin.Forms navigation. The controllers that it
	/// creates get it as their Navigation.
	/// </summary>
	public class NavigationService : INavigationService
	{
		/// <summary>
		/// Because this is a stack, adding A and then B makes the first PushForward run B and the
		/// second run A.
		/// </summary>
		readonly Stack<ICommand> forwards = new Stack<ICommand>();

		public NavigationService(INavigation xamarinFormsNavigation)
		{
			XamarinFormsNavigation = xamarinFormsNavigation;
			// Lets a view bind a back control to GoBack.
			GoBackCommand = new Command(async () => await GoBack());
		}

		public event PropertyChangedEventHandler CanGoBackChanged;

		public INavigation XamarinFormsNavigation { get; set; }

		/// <summary>
		/// The top of the main stack, or null when the stack is empty.
		/// </summary>
		public Page CurrentPage { get { return XamarinFormsNavigation.NavigationStack.LastOrDefault(); } }

		/// <summary>
		/// True only when a page lies beneath the top one; the root alone is never popped.
		/// </summary>
		public bool CanGoBack { get { return XamarinFormsNavigation.NavigationStack.Count > 1; } }

		public ICommand GoBackCommand { get; }

		public bool CanGoForward { get { return forwards.Count > 0; } }

		public Task GoBack()
		{
			return PopAsync();
		}

		public async Task PopAsync()
		{
			await XamarinFormsNavigation.PopAsync();
			// Runs after the pop has finished, so listeners see the new stack count.
			changed();
		}

		/// <summary>
		/// Pops back to the first page on the stack that a controller of type T built; where there is
		/// none, pageFunc's page takes the place of the stack.
		/// </summary>
		public async Task PopAsyncTo<T>(Func<T, Page> pageFunc, bool animated = false, bool loopBack = false) where T : IBaseController
		{
			var stack = XamarinFormsNavigation.NavigationStack;
			// Searches from the root upward for the first page whose Resources hold a
			// controllerinstance entry of type T. Pages without Resources are skipped.
			var target = stack.FirstOrDefault(m => m.Resources != null && m.Resources.TryGetValue("controllerinstance", out var controller) && controller is T);
			if (target == null)
			{
				// When no page was built by a T, pageFunc's page becomes the only page.
				await ReplaceRoot(pageFunc, animated);
				return;
			}
			// Example: with the stack Root, A (built by T), B, C, index is 1. The loop removes B
			// without animation while the count exceeds 3, leaving Root, A, C. One
			// animated-as-asked PopAsync then leaves A on top. If A is already on top, nothing is
			// removed.
			var index = stack.ToList().IndexOf(target);
			while (XamarinFormsNavigation.NavigationStack.Count > index + 2) XamarinFormsNavigation.RemovePage(XamarinFormsNavigation.NavigationStack[index + 1]);
			if (XamarinFormsNavigation.NavigationStack.Count > index + 1) await XamarinFormsNavigation.PopAsync(animated);
			changed();
		}

		/// <summary>
		/// Pops the top modal page; CanGoBackChanged is not raised for this.
		/// </summary>
		public Task PopModalAsync()
		{
			return XamarinFormsNavigation.PopModalAsync();
		}

		/// <summary>
		/// Removes the page below the current one.
		/// </summary>
		public Task RemoveLastView()
		{
			var stack = XamarinFormsNavigation.NavigationStack;
			// With only one page there is nothing below it, so nothing is removed, but listeners
			// are still notified.
			if (stack.Count > 1) XamarinFormsNavigation.RemovePage(stack[stack.Count - 2]);
			changed();
			return Task.CompletedTask;
		}

		public async Task ClearBackStackExceptRoot()
		{
			await XamarinFormsNavigation.PopToRootAsync();
			changed();
		}

		/// <summary>
		/// Shows the page modally and completes when it is popped.
		/// </summary>
		public async Task WaitForModalPage<T>(Func<T, Page> pageFunc) where T : IBaseController
		{
			var page = pageFunc(create<T>());
			var popped = new TaskCompletionSource<bool>();
			// Only the pop of this exact page ends the wait; other modal pops are ignored.
			// TrySetResult tolerates a second event for the same page.
			EventHandler<ModalPoppedEventArgs> handler = (s, e) => { if (e.Modal == page) popped.TrySetResult(true); };
			// The handler is attached before the push so no pop can be missed, and it is removed
			// in finally even when the push throws.
			Application.Current.ModalPopped += handler;
			try
			{
				await XamarinFormsNavigation.PushModalAsync(page);
				await popped.Task;
			}
			finally
			{
				Application.Current.ModalPopped -= handler;
			}
		}

		public Task NavigateToAbsolute<T>(Func<T, Page> pageFunc) where T : IBaseController
		{
			return ReplaceRoot(pageFunc);
		}

		public async Task NavigateTo<T>(Func<T, Page> pageFunc, bool animated = true) where T : IBaseController
		{
			// Order: the controller is created, pageFunc builds the page from it, and then the
			// page is pushed.
			await XamarinFormsNavigation.PushAsync(pageFunc(create<T>()), animated);
			changed();
		}

		public async Task NavigateTo<T>(Func<T, Page> pageFunc, ICommand[] forward, bool animated = true) where T : IBaseController
		{
			// Commands are queued before the push, so the new page's controller can already call
			// PushForward. The array's last command sits on top and runs first.
			foreach (var command in forward) AddForward(command);
			await NavigateTo(pageFunc, animated);
		}

		public Task NavigateTo<T>(Func<T, Page> pageFunc, Action forward) where T : IBaseController
		{
			// A Command built from an Action ignores the parameter that PushForward passes to it.
			return NavigateTo(pageFunc, new ICommand[] { new Command(forward) });
		}

		public Task NavigateToModal<T>(Func<T, Page> pageFunc) where T : IBaseController
		{
			// This push goes to the modal stack, so CanGoBackChanged is not raised.
			return XamarinFormsNavigation.PushModalAsync(pageFunc(create<T>()));
		}

		public Task NavigateToModal<T>(Func<T, Page> pageFunc, ICommand[] forward) where T : IBaseController
		{
			foreach (var command in forward) AddForward(command);
			return NavigateToModal(pageFunc);
		}

		/// <summary>
		/// Opens the address outside the app.
		/// </summary>
		public Task NavigateTo(Uri uri, bool animated = true, string title = null)
		{
			// The system opens the address, and the returned task is already complete.
			Device.OpenUri(uri);
			return Task.CompletedTask;
		}

		public Task ReplaceRoot<T>(Func<T, Page> pageFunc, ICommand[] forward, bool animated = true) where T : IBaseController
		{
			foreach (var command in forward) AddForward(command);
			return ReplaceRoot(pageFunc, animated);
		}

		/// <summary>
		/// Puts pageFunc's page in place of the whole stack.
		/// </summary>
		public async Task ReplaceRoot<T>(Func<T, Page> pageFunc, bool animated = true) where T : IBaseController
		{
			var page = pageFunc(create<T>());
			var stack = XamarinFormsNavigation.NavigationStack;
			if (stack.Count == 0)
			{
				await XamarinFormsNavigation.PushAsync(page, animated);
			}
			else
			{
				// Example: with the stack Root, A, B, the new page N is inserted before Root,
				// giving N, Root, A, B. PopToRootAsync then leaves N alone. An empty stack takes a
				// plain push instead.
				XamarinFormsNavigation.InsertPageBefore(page, stack[0]);
				await XamarinFormsNavigation.PopToRootAsync(animated);
			}
			changed();
		}

		/// <summary>
		/// Runs the next forward command with parameter and drops it.
		/// </summary>
		public void PushForward(object parameter)
		{
			// When no commands are queued, this does nothing.
			if (forwards.Count > 0) forwards.Pop().Execute(parameter);
		}

		public void PushForward()
		{
			PushForward(null);
		}

		public void AddForward(ICommand command)
		{
			forwards.Push(command);
		}

		T create<T>() where T : IBaseController
		{
			// Interface types come from the kernel of Application.Current, which must implement
			// IApp. Other types need a public parameterless constructor.
			var controller = typeof(T).IsInterface ? (Application.Current as IApp).Kernel.Get<T>() : Activator.CreateInstance<T>();
			// Every controller gets this same service, so its own navigation calls act on the same
			// stack.
			controller.Navigation = this;
			return controller;
		}

		void changed()
		{
			// Always names CanGoBack, even when the value did not change.
			CanGoBackChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CanGoBack)));
		}
	}
}
