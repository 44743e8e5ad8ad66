/*
 * Holds login form state as bindable properties; Username, Password and Token each notify bound
 * views through SetProperty.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace TELSALIA.Prideren.Application.ViewModels
{
    public class AccountLoginViewModel : BaseViewModel<AccountLoginViewModel>
    {
        string username;
        string password;
        string token;

        public AccountLoginViewModel()
        {
        }

        /// <summary>
        /// All four commands start null because the constructor assigns none, so the code that
        /// creates this view model must set them before a bound control invokes them.
        /// </summary>
        public ICommand AboutCommand { get; set; }
        public ICommand ChangePasswordCommand { get; set; }
        public ICommand RegisterCommand { get; set; }
        public ICommand LoginCommand { get; set; }


        public string Username
        {
            get { return username; }
            set { SetProperty (ref username, value); }
        }

        public string Password
        {
            get { return password; }
            set { SetProperty (ref password, value); }
        }

        public string Token
        {
            get { return token; }
            set { SetProperty(ref token, value); }
        }
    }
}
