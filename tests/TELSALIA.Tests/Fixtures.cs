using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Plugin.Settings;
using TELSALIA.Core.Forms.Classes;
using TELSALIA.Data.Prideren;
using TELSALIA.Phone;
using Xunit;

namespace TELSALIA.Tests
{
	/// <summary>
	/// The stand-in server, started on 127.0.0.1 on a free port.
	/// </summary>
	public class Server : IDisposable
	{
		Process process;

		public Server()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			Start();
		}

		public int Port { get; }

		public string Endpoint { get { return "http://127.0.0.1:" + Port + "/"; } }

		public void Start()
		{
			var dll = Path.Combine(AppContext.BaseDirectory, "Server.dll");
			process = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --urls {Endpoint}") { RedirectStandardOutput = true, UseShellExecute = false });
			process.BeginOutputReadLine();
			using (var client = new HttpClient())
				for (var i = 0; i < 300; i++)
				{
					try { client.GetAsync(Endpoint + "signalr/start").Wait(); return; }
					catch (AggregateException) { Thread.Sleep(100); }
				}
		}

		public void Stop()
		{
			process.Kill();
			process.WaitForExit(5000);
		}

		/// <summary>
		/// A unit of work logged in as a seed user.
		/// </summary>
		public UnitOfWork LoggedIn()
		{
			var work = new UnitOfWork(new Context(Endpoint));
			work.Token = work.Account.Login("anna", "gruen123", 100).Result.Token;
			return work;
		}

		public void Dispose()
		{
			Stop();
		}
	}

	/// <summary>
	/// The app as the phone starts it, against a server, with settings of its own.
	/// </summary>
	public class AppOnPhone : IDisposable
	{
		public AppOnPhone(Server server, bool loggedIn = true)
		{
			Server = server;
			CrossSettings.Folder = Path.Combine(Path.GetTempPath(), "telsalia-tests", Guid.NewGuid().ToString("N"));
			CrossSettings.Current.AddOrUpdateValue("Endpoint", server.Endpoint);
			if (loggedIn) CrossSettings.Current.AddOrUpdateValue("Token", server.LoggedIn().Token);
			Restart();
		}

		public Server Server { get; }

		public Phone.Phone Phone { get; private set; }

		/// <summary>
		/// The unit of work that the running app holds, to change its token.
		/// </summary>
		public TELSALIA.Data.Prideren.Interfaces.IUnitOfWork UnitOfWork { get { return ((TELSALIA.Prideren.Application.App)Phone.App).Kernel.Get<TELSALIA.Data.Prideren.Interfaces.IUnitOfWork>(); } }

		public void Restart()
		{
			Phone?.Dispose();
			// A phone starts the app in a new process: no views resolved by an app before.
			ViewEngine.Resolvers.Clear();
			Phone = new Phone.Phone();
			Phone.Start(() => new TELSALIA.Prideren.Application.App(480, 480, new PhoneModule()));
		}

		public string Screen { get { return Phone.Screen(); } }

		public string Title { get { return Phone.Visible?.Title; } }

		/// <summary>
		/// Taps the first control whose line holds text, then waits until the screen holds then.
		/// </summary>
		public void Tap(string text, string then = null, string value = null)
		{
			var line = Screen.Split('\n').FirstOrDefault(m => m.Contains(text) && Regex.IsMatch(m, @"\[\d+\]"));
			Assert.True(line != null, "No control " + text + " on\n" + Screen);
			Phone.Do(Regex.Match(line, @"\[(\d+)\]").Groups[1].Value + (value == null ? "" : " " + value));
			Wait(then);
		}

		public void Do(string line, string then = null)
		{
			Phone.Do(line);
			Wait(then);
		}

		public void Wait(string then)
		{
			if (then != null) Assert.True(Phone.Loop.Until(() => Screen.Contains(then)), "Not shown: " + then + " on\n" + Screen);
		}

		public void Dispose()
		{
			Phone.Dispose();
		}
	}
}
