/*
 * Holds a Source string for a browser view, set in the constructor through the notifying property.
 */
using Xamarin.Forms;

namespace TELSALIA.Prideren.Application.ViewModels
{
    public class BrowserViewModel : BaseViewModel<BrowserViewModel>
    {
        string source;

        public BrowserViewModel (string source)
		{
			Source = source;
		}

        public string Source
		{
			get { return source; }
			set { SetProperty (ref source, value); }
		}
    }
}
