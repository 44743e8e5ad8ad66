using TELSALIA.Prideren.Application.Interfaces;
using TELSALIA.Data.Prideren.Models;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using System;
using System.Collections.Generic;

namespace TELSALIA.Prideren.Application.Services {
	/// <summary>
	/// Service for accessing locale settings
	/// </summary>
	public class SettingsPluginSettingsService: ISettingsService {
		public SettingsPluginSettingsService() {
		}

		private ISettings AppSettings {
			get {
				// Reads the current plugin instance on every access instead of keeping a
				// reference.
				return CrossSettings.Current;
			}
		}

		/// <summary>
		/// Get or Set Username
		/// </summary>
		public string UserName {
			get {
				// A key that was never written reads as an empty string.
				return AppSettings.GetValueOrDefault("UserName", string.Empty);
			}
			set {
				AppSettings.AddOrUpdateValue("UserName", value);
			}
		}
		/// <summary>
		/// Get or Set Token
		/// </summary>
		public string Token {
			get {
				return AppSettings.GetValueOrDefault("Token", string.Empty);
			}
			set {
				// LoggedIn depends only on this value being non-empty, so storing an empty token
				// makes LoggedIn false.
				AppSettings.AddOrUpdateValue("Token", value);
			}
		}

		/// <summary>
		/// Gets the server's address
		/// </summary>
		public string Endpoint {
			get {
				return AppSettings.GetValueOrDefault("Endpoint", string.Empty);
			}
		}

		/// <summary>
		/// Gets if the user is logged in
		/// </summary>
		public bool LoggedIn { get { return !String.IsNullOrEmpty(Token); } }
	}
}
