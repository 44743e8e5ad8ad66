// Stand-in for the phone (Android or iOS with Xamarin.Forms' renderers, which can't be had here):
// it runs a Xamarin.Forms app on the stand-in platform, shows the screen as text and takes taps.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace TELSALIA.Phone
{
	public class Phone : IDisposable
	{
		readonly List<object> alerts = new List<object>();
		readonly List<Action<string>> controls = new List<Action<string>>();
		readonly List<ListView> lists = new List<ListView>();
		readonly Dictionary<int, Cell> cells = new Dictionary<int, Cell>();
		Page shown;

		public Phone()
		{
			Loop = new UiLoop();
			Services = new PlatformServices(Loop);
			Device.PlatformServices = Services;
			Device.Info = new PhoneDeviceInfo();
			DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
			MessagingCenter.Subscribe<Page, AlertArguments>(this, "Xamarin.SendAlert", (page, alert) => alerts.Add(alert));
			MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, "Xamarin.ShowActionSheet", (page, sheet) => alerts.Add(sheet));
			Loop.AfterWork = Track;
		}

		public UiLoop Loop { get; }

		public PlatformServices Services { get; }

		public Application App { get; private set; }

		/// <summary>
		/// Starts the app as a phone does and lets the UI settle.
		/// </summary>
		public void Start(Func<Application> create)
		{
			// Only Start is sent here; a phone also sends sleep and resume when the app leaves and
			// returns, and these never come.
			Run(() =>
			{
				App = create();
				App.SendStart();
			});
		}

		/// <summary>
		/// Runs action on the UI loop and lets the UI settle.
		/// </summary>
		public void Run(Action action)
		{
			Loop.Post(_ => action(), null);
			Loop.Settle();
		}

		/// <summary>
		/// The page that is shown: a modal page on top, else the menu when shown, else the detail's current page.
		/// </summary>
		public Page Visible
		{
			get
			{
				if (App?.MainPage == null) return null;
				if (App.MainPage.Navigation.ModalStack.Count == 0 && App.MainPage is MasterDetailPage menu && menu.IsPresented) return menu.Master;
				return Front;
			}
		}

		/// <summary>
		/// The page in front, leaving the menu aside: a modal page on top, else the main page's current page.
		/// </summary>
		Page Front { get { return Active(App.MainPage.Navigation.ModalStack.LastOrDefault() ?? App.MainPage); } }

		static Page Active(Page page)
		{
			switch (page)
			{
				case NavigationPage navigation: return Active(navigation.CurrentPage);
				case MasterDetailPage menu: return Active(menu.Detail);
				case TabbedPage tabs: return Active(tabs.CurrentPage);
				default: return page;
			}
		}

		/// <summary>
		/// The first alert or action sheet that waits for an answer.
		/// </summary>
		public object Alert { get { return alerts.FirstOrDefault(); } }

		/// <summary>
		/// Tells the page that came to view and the one that left, as a phone's platform does.
		/// </summary>
		void Track()
		{
			if (App?.MainPage == null) return;
			foreach (var page in pages(App.MainPage).Concat(App.MainPage.Navigation.ModalStack.SelectMany(pages))) page.IsPlatformEnabled = true;
			var current = Front;
			if (current == shown) return;
			var left = shown;
			shown = current;
			left?.SendDisappearing();
			current?.SendAppearing();
		}

		static IEnumerable<Page> pages(Page page)
		{
			yield return page;
			IEnumerable<Page> children = page is NavigationPage navigation ? navigation.Navigation.NavigationStack
				: page is MasterDetailPage menu ? new[] { menu.Master, menu.Detail }
				: page is TabbedPage tabs ? tabs.Children : Enumerable.Empty<Page>();
			foreach (var child in children.Where(m => m != null).SelectMany(pages)) yield return child;
		}

		/// <summary>
		/// The screen as text, each control numbered.
		/// </summary>
		public string Screen()
		{
			// The screen is drawn on the UI thread: work that drawing starts goes to the UI loop.
			var previous = System.Threading.SynchronizationContext.Current;
			System.Threading.SynchronizationContext.SetSynchronizationContext(Loop);
			try
			{
				return draw();
			}
			finally
			{
				System.Threading.SynchronizationContext.SetSynchronizationContext(previous);
			}
		}

		string draw()
		{
			controls.Clear();
			lists.Clear();
			cells.Clear();
			var text = new StringBuilder();
			var page = Visible;
			if (page != null)
			{
				text.AppendLine("== " + page.Title + " ==");
				foreach (var item in page.ToolbarItems)
				{
					var number = add(_ => ((IMenuItemController)item).Activate());
					text.AppendLine(string.Format("[{0}] toolbar: {1}", number, item.Text ?? source(item.IconImageSource)));
				}
				if (page is ContentPage content) walk(content.Content, text, null);
			}
			var alert = Alert;
			if (alert is AlertArguments a)
			{
				text.AppendLine(string.Format("!! {0}: {1}", a.Title, a.Message));
				text.AppendLine(a.Accept != null ? string.Format("!! [1] {0}  [2] {1}", a.Accept, a.Cancel) : string.Format("!! [1] {0}", a.Cancel));
			}
			else if (alert is ActionSheetArguments s)
			{
				text.AppendLine("!! " + s.Title);
				var buttons = sheetButtons(s);
				for (var i = 0; i < buttons.Count; i++) text.AppendLine(string.Format("!! [{0}] {1}", i + 1, buttons[i]));
			}
			return text.ToString();
		}

		static List<string> sheetButtons(ActionSheetArguments sheet)
		{
			return new[] { sheet.Destruction }.Concat(sheet.Buttons ?? Enumerable.Empty<string>()).Concat(new[] { sheet.Cancel }).Where(m => m != null).ToList();
		}

		int add(Action<string> tap)
		{
			controls.Add(tap);
			return controls.Count;
		}

		void walk(Element element, StringBuilder text, List<string> cellTexts)
		{
			if (element == null || element is VisualElement visual && !visual.IsVisible) return;
			Action<string> line = s => { if (cellTexts != null) cellTexts.Add(s); else text.AppendLine(s); };
			switch (element)
			{
				case Label label:
					var value = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(m => m.Text)) : label.Text;
					if (!string.IsNullOrWhiteSpace(value)) line(value.TrimEnd());
					return;
				case Entry entry:
					// Typing only sets Text, so the entry's TextChanged fires but Completed never
					// does, unlike a phone's keyboard return.
					text.AppendLine(string.Format("[{0}] entry: {1}", add(v => entry.Text = v), string.IsNullOrEmpty(entry.Text) ? "(" + entry.Placeholder + ")" : entry.IsPassword ? new string('*', entry.Text.Length) : entry.Text));
					return;
				case SearchBar search:
					text.AppendLine(string.Format("[{0}] search: {1}", add(v => { search.Text = v; search.OnSearchButtonPressed(); }), string.IsNullOrEmpty(search.Text) ? "(" + search.Placeholder + ")" : search.Text));
					return;
				case Switch toggle:
					text.AppendLine(string.Format("[{0}] switch: {1}", add(_ => toggle.IsToggled = !toggle.IsToggled), toggle.IsToggled ? "on" : "off"));
					return;
				case Button button:
					// Only Clicked is raised here; a phone's button renderer also raises Pressed
					// and Released around it.
					text.AppendLine(string.Format("[{0}] button: {1}", add(_ => button.SendClicked()), button.Text));
					return;
				case Image image:
					var tap = image.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
					// Only the first tap recognizer fires, whatever its NumberOfTapsRequired,
					// while a phone fires it only after that many taps.
					if (tap != null) text.AppendLine(string.Format("[{0}] image: {1}", add(_ => tap.SendTapped(image)), source(image.Source)));
					else line("image: " + source(image.Source));
					return;
				case WebView web:
					line("web: " + (web.Source is UrlWebViewSource url ? url.Url : web.Source is HtmlWebViewSource html ? Regex.Replace(Regex.Replace(html.Html ?? "", "<[^>]*>", " "), @"\s+", " ").Trim() : ""));
					return;
				case ActivityIndicator busy:
					if (busy.IsRunning) line("(busy)");
					return;
				case ProgressBar progress:
					line(string.Format("progress: {0:0}%", progress.Progress * 100));
					return;
				case ListView list:
					listView(list, text);
					return;
				case ItemsView items:
					foreach (var item in items.ItemsSource?.Cast<object>() ?? Enumerable.Empty<object>())
					{
						var template = items.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, items) : items.ItemTemplate;
						var view = template?.CreateContent() as View;
						if (view == null) continue;
						view.BindingContext = item;
						view.Parent = items;
						walk(view, text, cellTexts);
					}
					return;
			}
			foreach (var child in ((IElementController)element).LogicalChildren) walk(child, text, cellTexts);
		}

		void listView(ListView list, StringBuilder text)
		{
			lists.Add(list);
			text.AppendLine(string.Format("[{0}] list {1}{2}", add(_ => { }), lists.Count, list.IsRefreshing ? " (refreshing)" : ""));
			// Cells are listed without raising ItemAppearing. On a phone each cell raises it as it
			// scrolls into view; here only the more command raises it, and only for the last cell.
			var items = list.TemplatedItems;
			for (var i = 0; i < items.Count; i++)
			{
				var cell = items[i];
				var index = i;
				var number = add(_ => ((IListViewController)list).NotifyRowTapped(index, cell));
				cells[number] = cell;
				var texts = new List<string>();
				var inner = new StringBuilder();
				if (cell is ViewCell viewCell) walk(viewCell.View, inner, texts);
				else if (cell is TextCell textCell) texts.AddRange(new[] { textCell.Text, textCell.Detail }.Where(m => !string.IsNullOrEmpty(m)));
				var actions = cell.ContextActions.Select((m, n) => string.Format(" <{0}:{1}>", n + 1, m.Text));
				text.AppendLine(string.Format("  [{0}] {1}{2}", number, string.Join(" | ", texts), string.Concat(actions)));
				foreach (var row in inner.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries)) text.AppendLine("    " + row);
			}
		}

		static string source(ImageSource image)
		{
			switch (image)
			{
				case UriImageSource uri: return uri.Uri?.ToString();
				case FileImageSource file: return file.File;
				default: return image?.ToString();
			}
		}

		/// <summary>
		/// Does what a typed line says; false on quit.
		/// </summary>
		public bool Do(string line)
		{
			line = (line ?? "quit").Trim();
			if (line == "quit") return false;
			Screen();
			var words = line.Split(' ', 2);
			var alert = Alert;
			Run(() =>
			{
				if (alert != null) answer(alert, line);
				else if (int.TryParse(words[0], out var number) && number > 0 && number <= controls.Count) controls[number - 1](words.Length > 1 ? words[1] : null);
				else command(words[0], words.Length > 1 ? words[1] : "");
			});
			return true;
		}

		void answer(object alert, string line)
		{
			alerts.Remove(alert);
			int.TryParse(line, out var number);
			if (alert is AlertArguments a) a.SetResult(a.Accept != null && number == 1);
			else if (alert is ActionSheetArguments sheet)
			{
				var buttons = sheetButtons(sheet);
				sheet.SetResult(number > 0 && number <= buttons.Count ? buttons[number - 1] : sheet.Cancel);
			}
		}

		void command(string name, string argument)
		{
			var numbers = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(m => int.TryParse(m, out var n) ? n : 0).ToArray();
			switch (name)
			{
				case "back":
					// This pops the page directly, without calling the page's OnBackButtonPressed
					// as Android's back button does, so a page cannot cancel it here.
					if (App.MainPage.Navigation.ModalStack.Count > 0) App.MainPage.Navigation.PopModalAsync();
					else if (App.MainPage is MasterDetailPage menu && menu.IsPresented) menu.IsPresented = false;
					else Visible?.Navigation.PopAsync();
					break;
				case "menu":
					if (App.MainPage is MasterDetailPage master) master.IsPresented = !master.IsPresented;
					break;
				case "refresh":
					var refreshed = lists[numbers[0] - 1];
					refreshed.IsRefreshing = true;
					((IListViewController)refreshed).SendRefreshing();
					break;
				case "more":
					var list = lists[numbers[0] - 1];
					if (list.TemplatedItems.Count > 0) ((IListViewController)list).SendCellAppearing(list.TemplatedItems[list.TemplatedItems.Count - 1]);
					break;
				case "scan":
					((IElementController)Visible).Descendants().OfType<ZXing.Net.Mobile.Forms.ZXingScannerView>().FirstOrDefault()?.Read(argument);
					break;
				case "hold":
					((IMenuItemController)cells[numbers[0]].ContextActions[numbers[1] - 1]).Activate();
					break;
				default:
					Console.WriteLine("? " + name);
					break;
			}
		}

		public void Dispose()
		{
			MessagingCenter.Unsubscribe<Page, AlertArguments>(this, "Xamarin.SendAlert");
			MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, "Xamarin.ShowActionSheet");
		}
	}
}
