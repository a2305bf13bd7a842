namespace SettingsAndPrefs
{
	using System;
	using System.IO;

	/// <summary>
	/// The values that Preferences starts from and that Reset restores.
	/// </summary>
	public static class DefaultPreferences
	{
		public const EnumVideoSizeMode PreferredVideoSizeMode = EnumVideoSizeMode.RememberLastState;

		public const EnumResumePlaybackMode ResumePlaybackIndex = EnumResumePlaybackMode.AskWhenPlaybackBegins;

		public static string ErrorLogFile
		{
			get
			{
				return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Venue"), "Venue.log");
			}
		}
	}
}
