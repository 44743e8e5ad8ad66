/*
 * Data template selectors that pick a view for each item. List rows are chosen by their
 * ListViewItem.Type, and menu items by whether they are primary. Folder rows are told apart from
 * signage rows, and input fields are chosen by the type of their value. Each candidate template is
 * a settable property.
 */
using TELSALIA.Data.Prideren.Models;
using TELSALIA.Prideren.Application.ViewModels;
using Xamarin.Forms;

namespace TELSALIA.Prideren.Application.Classes
{
	public class ListViewItemDataTemplateSelector : DataTemplateSelector
	{
		public DataTemplate Separator { get; set; }
		public DataTemplate Label { get; set; }
		public DataTemplate Headline { get; set; }
		public DataTemplate MenuItem { get; set; }
		public DataTemplate News { get; set; }

		protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
		{
			// An item that is not a ListViewItem, or that has a null or unlisted Type, falls to
			// the Separator template.
			switch ((item as ListViewItem)?.Type)
			{
				case ListViewItemType.Label: return Label;
				case ListViewItemType.Headline: return Headline;
				case ListViewItemType.MenuItem: return MenuItem;
				case ListViewItemType.News: return News;
				default: return Separator;
			}
		}
	}

	public class PrimarySecondaryMenuItemDataTemplateSelector : DataTemplateSelector
	{
		public DataTemplate Primary { get; set; }
		public DataTemplate Secondary { get; set; }

		protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
		{
			// Anything that is not a PrimaryMenuItem, including null, gets the Secondary template.
			return item is PrimaryMenuItem ? Primary : Secondary;
		}
	}

	public class SignageAndFolderDataTemplateSelector : DataTemplateSelector
	{
		public DataTemplate SignageTemplate { get; set; }
		public DataTemplate FolderTemplate { get; set; }

		protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
		{
			// Only a Folder.Summary counts as a folder; every other item gets SignageTemplate.
			return item is Folder.Summary ? FolderTemplate : SignageTemplate;
		}
	}

	/// <summary>
	/// A field of text, of a whole number, or a switch, by the field's value type.
	/// </summary>
	public class InputFieldDataTemplateSelector : DataTemplateSelector
	{
		public DataTemplate Text { get; set; }
		public DataTemplate Integer { get; set; }
		public DataTemplate Switch { get; set; }

		protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
		{
			// The item must be of a generic type, and its first type argument decides. Example: a
			// field of X<int> gets Integer, X<bool> gets Switch, and X<string> gets Text. A null
			// or non-generic item throws here.
			var type = item.GetType().GetGenericArguments()[0];
			return type == typeof(int) ? Integer : type == typeof(bool) ? Switch : Text;
		}
	}
}
