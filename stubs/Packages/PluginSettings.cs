// Stand-in for the package Plugin.Settings, which is not served: the app's settings, kept in a
// settings file of the stand-in phone so that they survive a restart.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Plugin.Settings.Abstractions
{
	public interface ISettings
	{
		string GetValueOrDefault(string key, string defaultValue);
		bool AddOrUpdateValue(string key, string value);
	}
}

namespace Plugin.Settings
{
	using Plugin.Settings.Abstractions;

	public static class CrossSettings
	{
		/// <summary>
		/// The folder of the settings file; tests give it a folder of their own.
		/// </summary>
		public static string Folder { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TELSALIA.Phone");

		public static ISettings Current { get; } = new FileSettings();

		class FileSettings : ISettings
		{
			string file { get { return Path.Combine(Folder, "settings.txt"); } }

			Dictionary<string, string> read()
			{
				if (!File.Exists(file)) return new Dictionary<string, string>();
				return File.ReadAllLines(file).Select(m => m.Split(new[] { '=' }, 2)).Where(m => m.Length == 2).ToDictionary(m => m[0], m => Uri.UnescapeDataString(m[1]));
			}

			public string GetValueOrDefault(string key, string defaultValue)
			{
				return read().TryGetValue(key, out var value) ? value : defaultValue;
			}

			public bool AddOrUpdateValue(string key, string value)
			{
				var values = read();
				values[key] = value ?? "";
				Directory.CreateDirectory(Folder);
				File.WriteAllLines(file, values.Select(m => m.Key + "=" + Uri.EscapeDataString(m.Value)));
				return true;
			}
		}
	}
}
