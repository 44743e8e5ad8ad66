/*
 * Navigation contract for Xamarin.Forms pages. Most generic methods take a factory from a
 * controller of type T to a Page, so the caller supplies only the factory and the implementation
 * must provide the T instance. Alongside back, pop, modal, root-replacement and URI navigation, it
 * holds forward commands: AddForward adds an ICommand, the PushForward overloads take an optional
 * parameter, and CanGoForward reports whether any are available.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using TELSALIA.Core.Forms.Interfaces;

namespace TELSALIA.Core.Forms.Services
{
    public interface INavigationService
    {
        /// <summary>
        /// Settable, so the service can be handed the underlying Xamarin.Forms INavigation object.
        /// </summary>
        INavigation XamarinFormsNavigation { get; set; }
        Page CurrentPage { get; }
        bool CanGoBack { get; }
        ICommand GoBackCommand { get; }

        Task GoBack ();
        Task PopAsync ();
        Task PopAsyncTo<T> (Func<T, Page> pageFunc, bool animated = false, bool loopBack = false) where T : IBaseController;
        Task PopModalAsync ();
        Task RemoveLastView ();
        Task ClearBackStackExceptRoot ();
        Task WaitForModalPage<T> (Func<T, Page> pageFunc) where T : IBaseController;
        Task NavigateToAbsolute<T> (Func<T, Page> pageFunc) where T : IBaseController;
        Task NavigateTo<T> (Func<T, Page> pageFunc, bool animated = true) where T : IBaseController;
        /// <summary>
        /// These overloads also accept an ICommand array or an Action as the forward argument.
        /// </summary>
        Task NavigateTo<T> (Func<T, Page> pageFunc, ICommand[] forward, bool animated = true) where T : IBaseController;
        Task NavigateTo<T> (Func<T, Page> pageFunc, Action forward) where T : IBaseController;
        Task NavigateToModal<T> (Func<T, Page> pageFunc) where T : IBaseController;
        Task NavigateToModal<T> (Func<T, Page> pageFunc, ICommand[] forward) where T : IBaseController;
        Task NavigateTo (Uri uri, bool animated = true, string title = null);
        Task ReplaceRoot<T> (Func<T, Page> pageFunc, ICommand[] forward, bool animated = true) where T : IBaseController;
        Task ReplaceRoot<T> (Func<T, Page> pageFunc, bool animated = true) where T : IBaseController;

        /// <summary>
        /// Uses the PropertyChangedEventHandler signature, so subscribers receive
        /// PropertyChangedEventArgs.
        /// </summary>
        event PropertyChangedEventHandler CanGoBackChanged;

        bool CanGoForward { get; }
        void PushForward (object parameter);
        void PushForward ();
        void AddForward (ICommand command);
    }
}
