namespace SettingsAndPrefs
{
	using System;
	using System.Globalization;
	using Microsoft.Win32;

	/// <summary>
	/// The values the application keeps under HKEY_CURRENT_USER\Software\Valletra\Venue. Each
	/// getter gives its default while the value is missing; each setter writes at once.
	/// </summary>
	public class RegistrySettings
	{
		public const string KeyPath = @"Software\Valletra\Venue";

		private const string LastPlayPositionKey = "LastPlayPosition";

		public delegate void ChangedShowOnlyRentalEventHandler(bool enabled);

		/// <summary>
		/// Raised when ShowOnlyRental is set to another value than it had.
		/// </summary>
		public event ChangedShowOnlyRentalEventHandler ChangedShowOnlyRental;

		public bool IsTouchSmart { get { return this.GetInt("IsTouchSmart", 0) != 0; } }
		public int SilentUpdate { get { return this.GetInt("SilentUpdate", 0); } }
		public int DisableCustomUpdate { get { return this.GetInt("DisableCustomUpdate", 0); } }
		public int TestCustomUpdate { get { return this.GetInt("TestCustomUpdate", 0); } }
		public string TLA { get { return this.GetString("TLA", ""); } }

		public string LastRemindDate { get { return this.GetString("LastRemindDate", ""); } set { this.Set("LastRemindDate", value); } }
		public string BoxartUpdateDate { get { return this.GetString("BoxartUpdateDate", ""); } set { this.Set("BoxartUpdateDate", value); } }
		public int EnableErrorLog { get { return this.GetInt("EnableErrorLog", 1); } set { this.Set("EnableErrorLog", value); } }
		public string ErrorLogFile { get { return this.GetString("ErrorLogFile", DefaultPreferences.ErrorLogFile); } set { this.Set("ErrorLogFile", value); } }
		public int MovieListSortType { get { return this.GetInt("MovieListSortType", 0); } set { this.Set("MovieListSortType", value); } }
		public int ShowToolTips { get { return this.GetInt("ShowToolTips", 0); } set { this.Set("ShowToolTips", value); } }
		public int DontShowAgainWarning { get { return this.GetInt("DontShowAgainWarning", 0); } set { this.Set("DontShowAgainWarning", value); } }
		public string BurnRightHDlocation { get { return this.GetString("BurnRightHDlocation", ""); } set { this.Set("BurnRightHDlocation", value); } }
		public string HardDriveSpaceAllocated { get { return this.GetString("HardDriveSpaceAllocated", ""); } set { this.Set("HardDriveSpaceAllocated", value); } }
		public int VideoSizeMode { get { return this.GetInt("VideoSizeMode", (int)DefaultPreferences.PreferredVideoSizeMode); } set { this.Set("VideoSizeMode", value); } }
		public int ResumePrevViewTitle { get { return this.GetInt("ResumePrevViewTitle", (int)DefaultPreferences.ResumePlaybackIndex); } set { this.Set("ResumePrevViewTitle", value); } }
		public string CurrentBurner { get { return this.GetString("CurrentBurner", ""); } set { this.Set("CurrentBurner", value); } }
		public string CurrentBurnerSpeed { get { return this.GetString("CurrentBurnerSpeed", ""); } set { this.Set("CurrentBurnerSpeed", value); } }
		public int EjectDiscAfterBurn { get { return this.GetInt("EjectDiscAfterBurn", 1); } set { this.Set("EjectDiscAfterBurn", value); } }
		public int CheckForUpdateOnStartup { get { return this.GetInt("CheckForUpdateOnStartup", 0); } set { this.Set("CheckForUpdateOnStartup", value); } }
		public int MuteOn { get { return this.GetInt("MuteOn", 0); } set { this.Set("MuteOn", value); } }
		public int LastVolumeSetting { get { return this.GetInt("LastVolumeSetting", 50); } set { this.Set("LastVolumeSetting", value); } }
		public int RepeatOn { get { return this.GetInt("RepeatOn", 0); } set { this.Set("RepeatOn", value); } }
		public int ShowTouchGesturesInfoWarning { get { return this.GetInt("ShowTouchGesturesInfoWarning", 1); } set { this.Set("ShowTouchGesturesInfoWarning", value); } }
		public int ShowNetbookBurnWarning { get { return this.GetInt("ShowNetbookBurnWarning", 1); } set { this.Set("ShowNetbookBurnWarning", value); } }
		public int ShowCancelWhileFinalizeWarning { get { return this.GetInt("ShowCancelWhileFinalizeWarning", 1); } set { this.Set("ShowCancelWhileFinalizeWarning", value); } }
		public int DownloadMode { get { return this.GetInt("DownloadMode", 0); } set { this.Set("DownloadMode", value); } }

		public int ShowOnlyRental
		{
			get
			{
				return this.GetInt("ShowOnlyRental", 0);
			}
			set
			{
				bool changed = this.ShowOnlyRental != value;
				this.Set("ShowOnlyRental", value);
				if (changed && this.ChangedShowOnlyRental != null)
					this.ChangedShowOnlyRental(value == 1);
			}
		}

		/// <summary>
		/// The stored resume position of a title in seconds, 0 when none is stored.
		/// </summary>
		public double GetLastPlayPosition(string titleId)
		{
			using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(KeyPath + "\\" + LastPlayPositionKey))
			{
				object value = (key == null) ? null : key.GetValue(titleId);
				return (value == null) ? 0.0 : double.Parse(value.ToString(), CultureInfo.InvariantCulture);
			}
		}

		public void UpdateLastPlayPosition(string titleId, double position)
		{
			using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(KeyPath + "\\" + LastPlayPositionKey))
			{
				key.SetValue(titleId, position.ToString("R", CultureInfo.InvariantCulture));
			}
		}

		public void DeleteLastPlayPosition(string titleId)
		{
			using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(KeyPath + "\\" + LastPlayPositionKey, true))
			{
				if (key != null)
					key.DeleteValue(titleId, false);
			}
		}

		internal string GetString(string name, string defaultValue)
		{
			using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(KeyPath))
			{
				object value = (key == null) ? null : key.GetValue(name);
				return (value == null) ? defaultValue : value.ToString();
			}
		}

		private int GetInt(string name, int defaultValue)
		{
			return Convert.ToInt32(this.GetString(name, defaultValue.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
		}

		private void Set(string name, object value)
		{
			using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(KeyPath))
			{
				key.SetValue(name, value ?? "");
			}
		}
	}
}
