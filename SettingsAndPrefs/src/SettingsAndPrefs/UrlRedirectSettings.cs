namespace SettingsAndPrefs
{
	/// <summary>
	/// The addresses the application opens, each from the setting of the same name (see
	/// Settings); none has a default host, so an address that is not configured is empty.
	/// </summary>
	public static class UrlRedirectSettings
	{
		public static string StoreURL { get { return Settings.Get("StoreURL", ""); } }

		public static string RCNUpdateURL { get { return Settings.Get("RCNUpdateURL", ""); } }

		public static string TermsOfServiceURL { get { return Settings.Get("TermsOfServiceURL", ""); } }

		public static string PortableInfoURL { get { return Settings.Get("PortableInfoURL", ""); } }
	}
}
