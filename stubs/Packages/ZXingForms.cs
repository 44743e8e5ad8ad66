// Stand-in for the package ZXing.Net.Mobile.Forms, which is not served: the camera's scanner view.
// The stand-in phone hands it what the camera reads; the result is a ZXing.Result of ZXing.Net.
using Xamarin.Forms;
using ZXing;

namespace ZXing.Net.Mobile.Forms
{
	public class ZXingScannerView : View
	{
		public delegate void ScanResultDelegate(Result result);

		public event ScanResultDelegate OnScanResult;

		public static readonly BindableProperty IsScanningProperty = BindableProperty.Create(nameof(IsScanning), typeof(bool), typeof(ZXingScannerView), false);

		public static readonly BindableProperty IsAnalyzingProperty = BindableProperty.Create(nameof(IsAnalyzing), typeof(bool), typeof(ZXingScannerView), true);

		public bool IsScanning
		{
			get { return (bool)GetValue(IsScanningProperty); }
			set { SetValue(IsScanningProperty, value); }
		}

		public bool IsAnalyzing
		{
			get { return (bool)GetValue(IsAnalyzingProperty); }
			set { SetValue(IsAnalyzingProperty, value); }
		}

		/// <summary>
		/// The camera read text: told as a QR code while scanning and analyzing.
		/// </summary>
		public void Read(string text)
		{
			if (IsScanning && IsAnalyzing) OnScanResult?.Invoke(new Result(text, null, null, BarcodeFormat.QR_CODE));
		}
	}
}
