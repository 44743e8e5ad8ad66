/*
 * A bindable header whose Text setter raises a change notification on every assignment, even when
 * the value is unchanged.
 */
using Xamarin.Forms;

namespace TELSALIA.Core.Forms.Classes
{
	public class ColumnHeader : BindableObject
	{
		private string text;

		public ColumnHeader()
		{
		}

		public string Text
		{
			get { return text; }
			set { text = value; OnPropertyChanged("Text"); }
		}
	}
}
