// Stand-in for the phone: starts the app, prints its screen as text and takes taps as typed lines.
using System;

namespace TELSALIA.Phone
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			using (var phone = new Phone())
			{
				phone.Services.UriOpened = uri => Console.WriteLine("-> opens " + uri);
				phone.Start(() => new GS_Core.Forms.Std.App());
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
