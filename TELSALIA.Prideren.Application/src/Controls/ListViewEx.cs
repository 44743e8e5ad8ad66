using System.Collections;
using System.Linq;
using TELSALIA.Library.Classes;
using Xamarin.Forms;

namespace TELSALIA.Prideren.Application.Controls
{
	/// <summary>
	/// A list over a PaginatedCollection: the next page loads when the last item comes into view,
	/// pulling to refresh reloads, and the SearchBar's text loads the collection.
	/// </summary>
	public class ListViewEx : ListView
	{
		public static readonly BindableProperty SearchBarProperty = BindableProperty.Create(nameof(SearchBar), typeof(SearchBar), typeof(ListViewEx), null, propertyChanged: OnSearchBarChanged);

		public ListViewEx()
		{
			ItemAppearing += async (s, e) =>
			{
				if (ItemsSource is IPaginatedCollection items && e.Item == (ItemsSource as IEnumerable).Cast<object>().LastOrDefault()) await items.LoadMore();
			};
			Refreshing += async (s, e) =>
			{
				if (ItemsSource is IPaginatedCollection items) await items.Reload();
				EndRefresh();
			};
		}

		public SearchBar SearchBar
		{
			get { return (SearchBar)GetValue(SearchBarProperty); }
			set { SetValue(SearchBarProperty, value); }
		}

		static void OnSearchBarChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var list = (ListViewEx)bindable;
			if (newValue is SearchBar bar)
			{
				bar.SearchButtonPressed += (s, e) => list.search(bar.Text);
				bar.TextChanged += (s, e) => list.search(e.NewTextValue);
			}
		}

		async void search(string text)
		{
			if (ItemsSource is IPaginatedCollection items) await items.Load(text);
		}
	}
}
