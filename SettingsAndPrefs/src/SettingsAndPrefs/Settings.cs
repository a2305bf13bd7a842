namespace SettingsAndPrefs
{
	using System;
	using System.Configuration;
	using System.IO;

	/// <summary>
	/// The application's settings: a value of the exe's appSettings wins, then the value of the
	/// same name under the registry key of Registry, then the default.
	/// </summary>
	public static class Settings
	{
		private static readonly RegistrySettings registry = new RegistrySettings();

		public static RegistrySettings Registry
		{
			get
			{
				return Settings.registry;
			}
		}

		/// <summary>
		/// The UI language code, e.g. "ENU"; other codes make the app merge Text_[code].xaml.
		/// </summary>
		public static string Language
		{
			get
			{
				return Settings.Get("Language", "ENU");
			}
		}

		/// <summary>
		/// The API key that both web-service proxies send in their device header.
		/// </summary>
		public static string ApiKey
		{
			get
			{
				return Settings.Get("ApiKey", "");
			}
		}

		/// <summary>
		/// The media manager's data folder: its *.CMI.XML library files and the box-art cache.
		/// </summary>
		public static string ApplicationDataPath
		{
			get
			{
				return Settings.Get("ApplicationDataPath", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CinemaNow"));
			}
		}

		/// <summary>
		/// The lowest Windows Media Player major version that plays the titles.
		/// </summary>
		public static int WMPVersionForPlay
		{
			get
			{
				return Convert.ToInt32(Settings.Get("WMPVersionForPlay", "11"));
			}
		}

		internal static string Get(string name, string defaultValue)
		{
			string value = ConfigurationManager.AppSettings[name];
			if (value == null)
				value = Settings.Registry.GetString(name, defaultValue);
			return value;
		}
	}
}
