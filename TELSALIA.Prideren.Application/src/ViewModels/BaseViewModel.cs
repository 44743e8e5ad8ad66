/*
 * Passes its type argument straight to the core BaseViewModel and adds no members of its own.
 */
using Xamarin.Forms;

namespace TELSALIA.Prideren.Application.ViewModels
{
    public class BaseViewModel<T> : TELSALIA.Core.Forms.ViewModels.BaseViewModel<T> where T : class
    {
        public BaseViewModel()
        {
        }
    }
}
