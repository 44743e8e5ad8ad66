/*
 * Unit tests of the Core.Forms layer: controller pages, error handling with retry, navigation,
 * controls, services and collections. CoreApp hosts them: it builds a Ninject kernel from
 * CoreModule, binds a do-nothing analytics service and exposes the kernel through the app's own
 * IKernel. xUnit makes one CoreTests per test. Each one replaces ViewEngine's resolvers with one
 * that maps every view to TestPage, and starts a phone running a CoreApp; Dispose removes the
 * resolver and the phone. Because ViewEngine.Resolvers is static, the assembly attribute turns off
 * parallel test runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Ninject;
using Ninject.Parameters;
using TELSALIA.Core.Forms.Classes;
using TELSALIA.Core.Forms.Controllers;
using TELSALIA.Core.Forms.Controls;
using TELSALIA.Core.Forms.Extensions;
using TELSALIA.Core.Forms.Interfaces;
using TELSALIA.Core.Forms.Modules;
using TELSALIA.Core.Forms.Services;
using TELSALIA.Core.Forms.ViewModels;
using TELSALIA.Data.CMS.Exceptions;
using TELSALIA.Library.Classes;
using TELSALIA.Library.Interfaces;
using TELSALIA.Phone;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TELSALIA.Tests
{
	public class CoreApp : Xamarin.Forms.Application, IApp
	{
		public CoreApp()
		{
			var kernel = new StandardKernel(new CoreModule());
			// Resolving IAnalyticsService gives this service, whose methods do nothing, so crash
			// reports and events go nowhere.
			kernel.Bind<IAnalyticsService>().ToConstant(new Analytics());
			Kernel = new TestKernel(kernel);
			// An empty start page. Tests replace MainPage inside phone.Run.
			MainPage = new ContentPage();
		}

		public TELSALIA.Library.Interfaces.IKernel Kernel { get; }

		class TestKernel : TELSALIA.Library.Interfaces.IKernel
		{
			readonly Ninject.IKernel kernel;
			public TestKernel(Ninject.IKernel kernel) { this.kernel = kernel; }
			public T Get<T>() => kernel.Get<T>();
			/// <summary>
			/// Each dictionary entry becomes a Ninject ConstructorArgument matched by parameter
			/// name. The name argument selects a named binding.
			/// </summary>
			public T Get<T>(string name, Dictionary<string, object> arguments) => kernel.Get<T>(name, arguments.Select(m => new ConstructorArgument(m.Key, m.Value)).ToArray());
		}

		class Analytics : IAnalyticsService
		{
			public void SendCrashReport(Exception exception) { }
			public void SendCrashReport(Exception exception, IDictionary<string, string> additionalData) { }
			public void TrackEvent(string @event) { }
			public void TrackEvent(string @event, IDictionary<string, string> additionalData) { }
		}
	}

	public class TestPage : ContentPage { }

	public class TestController : BaseController { }

	public class TabController : BaseController
	{
		/// <summary>
		/// Counts OnAppearing calls, so the tabbed-page test can see that the first tab appeared
		/// exactly once.
		/// </summary>
		public int Appeared;
		public override void OnAppearing() { Appeared++; base.OnAppearing(); }
	}

	public class CoreTests : IDisposable
	{
		readonly Phone.Phone phone = new Phone.Phone();
		/// <summary>
		/// A view named Missing resolves to no type, so Page fails on it. Every other controller
		/// and view pair resolves to TestPage.
		/// </summary>
		readonly Func<string, string, Type> resolver = (controller, view) => view == "Missing" ? null : typeof(TestPage);

		public CoreTests()
		{
			// Clearing first leaves this resolver as the only one, so no other resolver answers
			// during the test.
			ViewEngine.Resolvers.Clear();
			ViewEngine.Resolvers.Add(resolver);
			phone.Start(() => new CoreApp());
		}

		public void Dispose()
		{
			ViewEngine.Resolvers.Remove(resolver);
			phone.Dispose();
		}

		TestController navigated()
		{
			TestController controller = null;
			// The navigation page's root comes from Page(null, "Index"), and the out parameter
			// hands back the controller that made it.
			phone.Run(() => phone.App.MainPage = BaseController.GetNavigationPage<TestController>(m => m.Page(null, "Index"), out controller));
			return controller;
		}

		[Fact]
		public void PageBindsTheResolvedViewAndNamesAMissingOne()
		{
			var controller = new TestController();
			var model = new ExceptionViewModel();
			var page = controller.Page(model, "Index", "Titel");
			Assert.IsType<TestPage>(page);
			Assert.Same(model, page.BindingContext);
			Assert.Same(controller, model.Controller);
			Assert.Equal("Titel", model.PageTitle);
			Assert.Equal("Titel", page.Title);
			// The message names the view as controller name without its Controller suffix plus
			// view, so TestController and Missing give Test/Missing.
			var error = Assert.ThrowsAny<Exception>(() => controller.Page(null, "Missing"));
			Assert.Contains("Test/Missing", error.Message);
		}

		[Fact]
		public void TryShowsTheErrorPageAndRetriesUntilAborted()
		{
			var controller = navigated();
			var runs = 0;
			Task<bool> result = null;
			// A NotConnectedException opens the Connection page. Retry runs the action again (runs
			// becomes 2), and Abort completes the task with false and closes the modal page.
			phone.Run(() => result = controller.TryOrAbort(() => { runs++; throw new NotConnectedException(); }));
			Assert.Equal("Connection", phone.Visible.Resources["action"]);
			var model = (ExceptionViewModel)phone.Visible.BindingContext;
			phone.Run(() => model.RetryCommand.Execute(null));
			Assert.Equal(2, runs);
			phone.Run(() => ((ExceptionViewModel)phone.Visible.BindingContext).AbortCommand.Execute(null));
			Assert.False(result.Result);
			Assert.Empty(phone.App.MainPage.Navigation.ModalStack);

			Task<int> value = null;
			runs = 0;
			// The first run fails with "Internal Server Error" and opens the Exception page. The
			// retry runs the lambda a second time, and its 7 becomes the task's result.
			phone.Run(() => value = controller.Try(async () => { await Task.Yield(); if (++runs == 1) throw new HttpRequestException("Internal Server Error"); return 7; }));
			Assert.Equal("Exception", phone.Visible.Resources["action"]);
			phone.Run(() => ((ExceptionViewModel)phone.Visible.BindingContext).RetryCommand.Execute(null));
			Assert.Equal(7, value.Result);

			phone.Run(() => controller.Navigation.WaitForModalPage<ErrorController>(m => m.Exception(new InvalidOperationException("kaputt"))));
			phone.Run(() => ((ExceptionViewModel)phone.Visible.BindingContext).AbortCommand.Execute(null));
			Assert.Empty(phone.App.MainPage.Navigation.ModalStack);
		}

		[Fact]
		public void ErrorControllerPicksTheViewByTheFault()
		{
			// The view depends on the message as well as the type: "No such host" gives
			// Connection, while the HttpRequestException at the retry test above gave Exception.
			string view(Exception e) => (string)new ErrorController().Exception(e, new TELSALIA.Library.Signal()).Resources["action"];
			Assert.Equal("Connection", view(new HttpRequestException("No such host")));
			Assert.Equal("Exception", view(new InvalidOperationException("kaputt")));
		}

		[Fact]
		public void TryWithoutNavigationShowsAnAlert()
		{
			// This controller's page has no navigation page, so Try shows a plain alert with title
			// Fehler and the exception's message instead of an error page.
			var controller = new TestController();
			phone.Run(() => phone.App.MainPage = controller.Page(null, "Index"));
			phone.Run(() => controller.Try(() => throw new InvalidOperationException("kaputt")));
			var alert = (Xamarin.Forms.Internals.AlertArguments)phone.Alert;
			Assert.Equal("Fehler", alert.Title);
			Assert.Equal("kaputt", alert.Message);
			phone.Do("1");

			var runs = 0;
			Task<int> value = null;
			// Without an error page there is no retry: dismissing the alert completes the task
			// after a single run.
			phone.Run(() => value = controller.Try<int>(() => { runs++; throw new InvalidOperationException("kaputt"); }));
			phone.Do("1");
			Assert.True(value.IsCompleted);
			Assert.Equal(1, runs);

			phone.Run(() => controller.TryAndIgnore(() => throw new InvalidOperationException("Token invalid"), 0));
			Assert.Equal("Token invalid", ((Xamarin.Forms.Internals.AlertArguments)phone.Alert).Message);
		}

		[Fact]
		public void DisplayActionSheetChosenGivesTheIndex()
		{
			var controller = new TestController();
			phone.Run(() => phone.App.MainPage = controller.Page(null, "Index"));
			Task<int> chosen = null;
			// The arguments are title, cancel, destruction (null here) and the buttons. B is
			// listed as [2], and picking 2 gives its index 1 among the buttons.
			phone.Run(() => chosen = controller.DisplayActionSheetChosen("Wahl", "Abbrechen", null, "A", "B"));
			Assert.Contains("[2] B", phone.Screen());
			phone.Do("2");
			Assert.Equal(1, chosen.Result);
			phone.Run(() => chosen = controller.DisplayActionSheetChosen("Wahl", "Abbrechen", "A", "B"));
			// Option 3 in this sheet is not a button, so the result is -1.
			phone.Do("3");
			Assert.Equal(-1, chosen.Result);
		}

		[Fact]
		public void NavigationAndTabbedPagesJoinTheirControllers()
		{
			var controller = navigated();
			Assert.IsType<NavigationPage>(phone.App.MainPage);
			Assert.Same(phone.App.MainPage.Navigation, controller.Navigation.XamarinFormsNavigation);
			phone.Run(() => controller.Navigation.NavigateTo<TestController>(m => m.Page(null, "Second")));
			Assert.Equal("Second", phone.Visible.Resources["action"]);
			phone.Run(() => controller.Navigation.NavigateTo<TabController>(m => m.Page(null, "Third")));
			// PopAsyncTo goes back to the page of a TestController and shows Index again.
			phone.Run(() => controller.Navigation.PopAsyncTo<TestController>(m => m.Page(null, "Index")));
			Assert.Equal("Index", phone.Visible.Resources["action"]);
			// Popping to a TabController page makes Root the only page on the navigation stack, as
			// the Single assert checks.
			phone.Run(() => controller.Navigation.PopAsyncTo<TabController>(m => m.Page(null, "Root")));
			Assert.Equal("Root", phone.Visible.Resources["action"]);
			Assert.Single(phone.App.MainPage.Navigation.NavigationStack);

			TabController first = null;
			BaseController.GetTabbedPage(() => BaseController.GetPage<TabController>(m => m.Page(null, "One"), out first), () => new TestController().Page(null, "Two"));
			Assert.Equal(1, first.Appeared);
		}

		[Fact]
		public void EnumPickerListsTheDescriptions()
		{
			// Items list all three descriptions although EnumSource holds only None, and
			// SelectedIndex 1 comes from Default Ascending.
			var picker = new EnumPicker { Default = SortOrder.Ascending };
			picker.EnumSource = new List<object> { SortOrder.None };
			Assert.Equal(new[] { "Keine", "Aufsteigend", "Absteigend" }, picker.Items);
			Assert.Equal(1, picker.SelectedIndex);
			picker.SelectedIndex = 2;
			Assert.Equal(SortOrder.Descending, picker.EnumSelected);
		}

		[Fact]
		public void ConstraintCollectionKeepsOrderAndMessages()
		{
			// The constraints keep the order they were added in, and MaxLength's message includes
			// its limit of 50.
			var constraints = new ConstraintCollection<ExceptionViewModel>()
				.AddRequired(m => m.CanLogout)
				.AddMaxLength(m => m.PageTitle, 50)
				.AddEMail(m => m.PageTitle);
			Assert.IsType<ConstraintRequired<ExceptionViewModel, bool>>(constraints[0]);
			Assert.Contains("50", constraints[1].Message);
			Assert.Equal("Bitte geben Sie eine gültige E-Mail Adresse ein", constraints[2].Message);
		}

		[Fact]
		public void PushServiceRaisesTheMessage()
		{
			var service = new PushService();
			PushMessage received = null;
			service.NewMessage += (s, message, e) => received = message;
			// A message without a title gets Meldung as its Title.
			var sent = new PushMessage(null, "Hallo");
			service.MessageReceived(sent);
			Assert.Same(sent, received);
			Assert.Equal("Meldung", received.Title);
		}

		[Fact]
		public void FilesServiceReadsFromLocalAppData()
		{
			var files = new FilesService();
			var folder = Environment.SpecialFolder.LocalApplicationData;
			// PicturePath(42) is the file picture_42 in LocalApplicationData.
			Assert.Equal(Path.Combine(Environment.GetFolderPath(folder), "picture_42"), files.PicturePath(42));
			var name = "files-" + Guid.NewGuid();
			// The folder may not exist on a fresh machine, so it is created before the file is
			// written.
			Directory.CreateDirectory(Environment.GetFolderPath(folder));
			File.WriteAllText(files.Path(folder, name), "Inhalt");
			Assert.True(files.FileExists(folder, name));
			Assert.Equal("Inhalt", files.ReadAllText(folder, name));
			files.FileDelete(folder, name);
			Assert.False(files.FileExists(folder, name));
		}

		[Fact]
		public void ImageFitAndExtensionsDoWhatTheySay()
		{
			// The stand-in platform gives every picture 100x20.
			var image = new ImageFit { IsPlatformEnabled = true };
			// A 100x20 picture keeps its 5:1 ratio and fills the width: 300 wide gives 60 high. An
			// unbounded height changes nothing, so 200 wide gives 40 high.
			Assert.Equal(new Size(300, 60), image.Measure(300, 300).Request);
			Assert.Equal(new Size(200, 40), image.Measure(200, double.PositiveInfinity).Request);

			Assert.Equal(new[] { ("a", 0), ("b", 1) }, new[] { "a", "b" }.WithIndex());
			var resources = new ResourceDictionary { { "n", 1 } };
			Assert.Equal(1, resources.GetValue<int>("n"));
			Assert.Throws<KeyNotFoundException>(() => resources.GetValue<int>("x"));
			// TryGetValue with the wrong type gives null rather than throwing, unlike GetValue
			// with a missing key.
			Assert.Null(resources.TryGetValue<string>("n"));

			var label = new Label();
			var page = new ContentPage { Content = new StackLayout { Children = { new ContentView { Content = label } } } };
			// The children counted are the StackLayout, the ContentView and the Label; the page
			// itself is not counted.
			Assert.Equal(3, page.GetAllChildren().Count());
			Assert.Same(page, label.FindParent<ContentPage>());
			Assert.Null(label.FindParent<ScrollView>());
		}

		[Fact]
		public async Task PaginatedCollectionLoadsPageByPage()
		{
			var asked = new List<string>();
			var invalidated = 0;
			var gate = new TaskCompletionSource<bool>();
			// With a page size of 2, Load("x") asks for x0 and stays Busy until the gate opens.
			// The first LoadMore asks for x1. The second asks nothing, as TotalPages is 2. Reload
			// invalidates once, asks for x0 again and keeps only 0 and 1.
			var items = new PaginatedCollection<int>(2);
			items.LoadItems = async (search, index, size) =>
			{
				asked.Add(search + index);
				await gate.Task;
				var page = new Paginated<int>(index, size) { TotalPages = 2 };
				page.Items.AddRange(Enumerable.Range(index * size, size));
				return page;
			};
			items.InvalidateItems = (index, size) => invalidated++;
			var loading = items.Load("x");
			Assert.True(items.Busy);
			gate.SetResult(true);
			await loading;
			Assert.False(items.Busy);
			await items.LoadMore();
			await items.LoadMore();
			Assert.Equal(new[] { 0, 1, 2, 3 }, items);
			await items.Reload();
			Assert.Equal(1, invalidated);
			Assert.Equal(new[] { "x0", "x1", "x0" }, asked);
			Assert.Equal(new[] { 0, 1 }, items);

			var events = new List<NotifyCollectionChangedAction>();
			var collection = new TELSALIA.Library.Classes.ObservableCollection<int>();
			collection.CollectionChanged += (s, e) => events.Add(e.Action);
			// Inside BeginUpdate, the AddRange raises one Reset instead of an event per item.
			using (collection.BeginUpdate()) collection.AddRange(new[] { 1, 2, 3 });
			Assert.Equal(new[] { NotifyCollectionChangedAction.Reset }, events);
		}

		[Fact]
		public void TheTemplateAppShowsItsPage()
		{
			// Starting the phone again replaces CoreApp with the template app.
			phone.Start(() => new GS_Core.Forms.Std.App());
			Assert.Contains("Welcome to Xamarin.Forms!", phone.Screen());
		}
	}
}
