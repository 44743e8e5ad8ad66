// Stand-in for the phone: starts the app against the server given by --endpoint (or, with --app core,
// the core's template app), prints its screen as text and takes taps as typed lines (see README.md).
using System;
using System.Linq;
using Plugin.Settings;

namespace TELSALIA.Phone
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			string Option(string name) => args.SkipWhile(m => m != name).Skip(1).FirstOrDefault();
			var endpoint = Option("--endpoint");
			if (endpoint != null) CrossSettings.Current.AddOrUpdateValue("Endpoint", endpoint);
			using (var phone = new Phone())
			{
				phone.Services.UriOpened = uri => Console.WriteLine("-> opens " + uri);
				if (Option("--app") == "core") phone.Start(() => new GS_Core.Forms.Std.App());
				else phone.Start(() => new TELSALIA.Prideren.Application.App(480, 480, new PhoneModule()));
				do
				{
					phone.Loop.Settle();
					Console.Write(phone.Screen());
					Console.Write("> ");
				}
				while (phone.Do(Console.ReadLine()));
			}
		}
	}
}
