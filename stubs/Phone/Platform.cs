// Stand-in for the phone's platform (Android or iOS with Xamarin.Forms' renderers, which can't be
// had here): the platform services that Xamarin.Forms needs to run without renderers, and a
// single-thread UI loop that the phone pumps.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace TELSALIA.Phone
{
	/// <summary>
	/// The UI thread's loop: work posted from any thread runs on the thread that pumps it.
	/// </summary>
	public class UiLoop : SynchronizationContext
	{
		readonly BlockingCollection<(SendOrPostCallback, object)> queue = new BlockingCollection<(SendOrPostCallback, object)>();

		public Thread Thread { get; } = Thread.CurrentThread;

		/// <summary>
		/// Runs after each piece of work, such as the phone's check of which page is shown.
		/// </summary>
		public Action AfterWork { get; set; }

		public override void Post(SendOrPostCallback d, object state)
		{
			queue.Add((d, state));
		}

		public override void Send(SendOrPostCallback d, object state)
		{
			if (Thread.CurrentThread == Thread) d(state);
			else
			{
				var done = new ManualResetEventSlim();
				Post(s => { try { d(s); } finally { done.Set(); } }, state);
				done.Wait();
			}
		}

		/// <summary>
		/// Runs the posted work until none has come for quiet, or until timeout.
		/// </summary>
		public void Settle(int quiet = 300, int timeout = 30000)
		{
			var watch = Stopwatch.StartNew();
			while (watch.ElapsedMilliseconds < timeout && queue.TryTake(out var work, quiet)) Run(work);
		}

		/// <summary>
		/// Runs the posted work until condition holds; false after timeout.
		/// </summary>
		public bool Until(Func<bool> condition, int timeout = 30000)
		{
			var watch = Stopwatch.StartNew();
			while (!condition())
			{
				if (watch.ElapsedMilliseconds > timeout) return false;
				if (queue.TryTake(out var work, 50)) Run(work);
			}
			return true;
		}

		void Run((SendOrPostCallback, object) work)
		{
			var previous = Current;
			SetSynchronizationContext(this);
			try
			{
				work.Item1(work.Item2);
				AfterWork?.Invoke();
			}
			finally
			{
				SetSynchronizationContext(previous);
			}
		}
	}

	/// <summary>
	/// What Xamarin.Forms asks of the platform.
	/// </summary>
	public class PlatformServices : IPlatformServices
	{
		readonly UiLoop loop;

		public PlatformServices(UiLoop loop)
		{
			this.loop = loop;
		}

		/// <summary>
		/// The addresses that the phone was asked to open, newest last.
		/// </summary>
		public List<Uri> OpenedUris { get; } = new List<Uri>();

		public Action<Uri> UriOpened { get; set; }

		public bool IsInvokeRequired { get { return Thread.CurrentThread != loop.Thread; } }

		public OSAppTheme RequestedTheme { get { return OSAppTheme.Light; } }

		public string RuntimePlatform { get { return Device.Android; } }

		public void BeginInvokeOnMainThread(Action action)
		{
			loop.Post(_ => action(), null);
		}

		public Ticker CreateTicker()
		{
			return new PhoneTicker(loop);
		}

		public Assembly[] GetAssemblies()
		{
			return AppDomain.CurrentDomain.GetAssemblies();
		}

		public string GetHash(string input)
		{
			return GetMD5Hash(input);
		}

		public string GetMD5Hash(string input)
		{
			return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));
		}

		public Color GetNamedColor(string name)
		{
			return Color.Default;
		}

		public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
		{
			switch (size)
			{
				case NamedSize.Micro: return 10;
				case NamedSize.Small: return 12;
				case NamedSize.Large: return 22;
				default: return 14;
			}
		}

		public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
		{
			return new SizeRequest(new Size(100, 20));
		}

		public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
		{
			using (var client = new HttpClient())
				return new MemoryStream(await client.GetByteArrayAsync(uri, cancellationToken));
		}

		public IIsolatedStorageFile GetUserStoreForApplication()
		{
			return new Storage(Path.Combine(Path.GetTempPath(), "TELSALIA.Phone.Storage"));
		}

		public void OpenUriAction(Uri uri)
		{
			OpenedUris.Add(uri);
			UriOpened?.Invoke(uri);
		}

		public void QuitApplication()
		{
		}

		public void StartTimer(TimeSpan interval, Func<bool> callback)
		{
			Timer timer = null;
			timer = new Timer(_ => loop.Post(__ =>
			{
				if (!callback()) timer.Dispose();
			}, null), null, interval, interval);
		}
	}

	class PhoneTicker : Ticker
	{
		readonly UiLoop loop;
		Timer timer;

		public PhoneTicker(UiLoop loop)
		{
			this.loop = loop;
		}

		protected override void EnableTimer()
		{
			timer = new Timer(_ => loop.Post(__ => SendSignals(), null), null, 16, 16);
		}

		protected override void DisableTimer()
		{
			timer?.Dispose();
		}
	}

	/// <summary>
	/// The app's own files, such as Forms' cache of pictures.
	/// </summary>
	class Storage : IIsolatedStorageFile
	{
		readonly string folder;

		public Storage(string folder)
		{
			this.folder = folder;
			Directory.CreateDirectory(folder);
		}

		string full(string path) => Path.Combine(folder, path);

		public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(full(path)));
		public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(full(path)));
		public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(full(path)));
		public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(full(path))));
		public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(File.Open(full(path), mode, access));
		public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(File.Open(full(path), mode, access, share));
	}

	class PhoneDeviceInfo : DeviceInfo
	{
		public override Size PixelScreenSize { get { return new Size(1080, 1920); } }
		public override Size ScaledScreenSize { get { return new Size(360, 640); } }
		public override double ScalingFactor { get { return 3; } }
	}

	class SystemResourcesProvider : ISystemResourcesProvider
	{
		public IResourceDictionary GetSystemResources()
		{
			return new ResourceDictionary();
		}
	}
}
