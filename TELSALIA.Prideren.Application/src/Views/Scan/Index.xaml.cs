using TELSALIA.Prideren.Application.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TELSALIA.Prideren.Application.Views.Scan
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Index : ContentPage
	{
		public Index()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The scanner reports off the main thread; the listener gets the text read.
		/// </summary>
		void scanned(ZXing.Result result)
		{
			Device.BeginInvokeOnMainThread(() => (BindingContext as IScanListener).ScannedCommand.Execute(result.Text));
		}
	}
}
