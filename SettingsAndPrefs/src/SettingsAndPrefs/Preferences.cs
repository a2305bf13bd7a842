/*
 * Keeps user preferences in one lazily created Preferences instance whose fields mirror values in
 * Settings.Registry. The constructor calls Restore to copy the stored values in. Callers then
 * change properties in memory, and Save writes every cached field back, while Reset only sets
 * in-memory defaults. Flags are held as 0/1 ints or bools and converted at each boundary.
 * MovieListSortType and the last-play-position methods bypass the fields and go straight to
 * Settings.Registry, so they take effect without Save.
 */
namespace SettingsAndPrefs
{
	using Framework;
	using System;

	public class Preferences
	{
		/// <summary>
		/// Shared instance created on the first use of CurrentPreferences. The protected
		/// constructor stops outside code from making other instances, though subclasses still can.
		/// </summary>
		private static Preferences currentPref;

		private bool showTooltips;

		private int dontShowMeAgainWarning;

		/// <summary>
		/// This initial value and the field initializers below are overwritten by Restore in the
		/// constructor, so the stored values decide the starting state.
		/// </summary>
		private int showTouchGesturesInfoWarning = 1;

		private int showNetbookBurnWarning = 1;

		private int showCancelWhileFinalizeWarning = 1;

		private string fixedDrive = "";

		private string warningOfMinimalAvailableSpace = "";

		private EnumVideoSizeMode videoSizeMode = DefaultPreferences.PreferredVideoSizeMode;

		private string burnDeviceName = "";

		private string writeSpeed = "";

		private int ejectDiscAfterBurn;

		private int muteOn;

		private int lastVolumeSetting;

		private int repeatOn;

		private bool enableErrorLog;

		private string errorLogFile;

		private int checkForUpdateOnStartup;

		private EnumResumePlaybackMode resumePlaybackMode;

		private EnumDownloadMode downloadMode;

		private bool showOnlyRental;

		/// <summary>
		/// Creates the instance on first access, which reads all stored values through Restore;
		/// later calls return the same object.
		/// </summary>
		public static Preferences CurrentPreferences
		{
			get
			{
				if (Preferences.currentPref == null)
				{
					Preferences.currentPref = new Preferences();
				}
				return Preferences.currentPref;
			}
		}

		public string CurrentBurnerWriteSpeed
		{
			get
			{
				return this.writeSpeed;
			}
			set
			{
				this.writeSpeed = value;
			}
		}

		public bool DontShowMeAgainWarning
		{
			get
			{
				return this.dontShowMeAgainWarning != 0;
			}
			// Setting this to true also turns the three per-warning flags back to 1; setting it to
			// false leaves them as they are.
			set
			{
				this.dontShowMeAgainWarning = value ? 1 : 0;
				if (this.dontShowMeAgainWarning == 1)
				{
					this.showNetbookBurnWarning = 1;
					this.showCancelWhileFinalizeWarning = 1;
					this.showTouchGesturesInfoWarning = 1;
				}
			}
		}

		public bool EjectDiscAfterBurn
		{
			get
			{
				return this.ejectDiscAfterBurn != 0;
			}
			set
			{
				this.ejectDiscAfterBurn = (value ? 1 : 0);
			}
		}

		public bool EnableErrorLog
		{
			get
			{
				return this.enableErrorLog;
			}
			set
			{
				this.enableErrorLog = value;
			}
		}

		public string ErrorLogFile
		{
			get
			{
				return this.errorLogFile;
			}
			set
			{
				this.errorLogFile = value;
			}
		}

		/// <summary>
		/// Not cached: every get and set goes straight to Settings.Registry, so Restore, Reset and
		/// Save do not touch it.
		/// </summary>
		public EnumMovieListFilterType MovieListSortType
		{
			get
			{
				return (EnumMovieListFilterType)Settings.Registry.MovieListSortType;
			}
			set
			{
				Settings.Registry.MovieListSortType = (int)value;
			}
		}

		public bool MuteOn
		{
			get
			{
				return this.muteOn != 0;
			}
			set
			{
				this.muteOn = value ? 1 : 0;
			}
		}

		/// <summary>
		/// The warning flags compare against 1, but their setters store only 0 or 1, so a != 0 test
		/// would give the same result.
		/// </summary>
		public bool ShowNetbookBurnWarning
		{
			get
			{
				return this.showNetbookBurnWarning == 1;
			}
			set
			{
				this.showNetbookBurnWarning = (value ? 1 : 0);
			}
		}

		public bool ShowOnlyRental
		{
			get
			{
				return this.showOnlyRental;
			}
			set
			{
				this.showOnlyRental = value;
			}
		}

		public string PreferredBurner
		{
			get
			{
				return this.burnDeviceName;
			}
			set
			{
				this.burnDeviceName = value;
			}
		}

		public string PreferredFixedDrive
		{
			get
			{
				return this.fixedDrive;
			}
			set
			{
				this.fixedDrive = value;
			}
		}

		public EnumVideoSizeMode PreferredVideoSizeMode
		{
			get
			{
				return this.videoSizeMode;
			}
			set
			{
				this.videoSizeMode = value;
			}
		}

		public bool RepeatOn
		{
			get
			{
				return this.repeatOn != 0;
			}
			set
			{
				this.repeatOn = value ? 1 : 0;
			}
		}

		public EnumResumePlaybackMode ResumePlaybackMode
		{
			get
			{
				return this.resumePlaybackMode;
			}
			set
			{
				this.resumePlaybackMode = value;
			}
		}

		public bool ShowCancelWhileFinalizeWarning
		{
			get
			{
				return this.showCancelWhileFinalizeWarning == 1;
			}
			set
			{
				this.showCancelWhileFinalizeWarning = (value ? 1 : 0);
			}
		}

		public bool ShowToolTips
		{
			get
			{
				return this.showTooltips;
			}
			set
			{
				this.showTooltips = value;
			}
		}

		public bool ShowTouchGesturesInfoWarning
		{
			get
			{
				return this.showTouchGesturesInfoWarning == 1;
			}
			set
			{
				this.showTouchGesturesInfoWarning = (value ? 1 : 0);
			}
		}

		public string WarningOfMinimalAvailableSpace
		{
			get
			{
				return this.warningOfMinimalAvailableSpace;
			}
			set
			{
				this.warningOfMinimalAvailableSpace = value;
			}
		}

		public bool CheckForUpdateOnStartup
		{
			get
			{
				return this.checkForUpdateOnStartup != 0;
			}
			set
			{
				this.checkForUpdateOnStartup = (value ? 1 : 0);
			}
		}

		public int LastVolumeSetting
		{
			get
			{
				return this.lastVolumeSetting;
			}
			set
			{
				this.lastVolumeSetting = value;
			}
		}

		public EnumDownloadMode DownloadMode
		{
			get
			{
				return this.downloadMode;
			}
			set
			{
				this.downloadMode = value;
			}
		}

		/// <summary>
		/// Loads the stored values at once, so the first CurrentPreferences access reads
		/// Settings.Registry.
		/// </summary>
		protected Preferences()
		{
			this.Restore();
		}

		/// <summary>
		/// Strips leading and trailing braces, so "{{AB}}" becomes "AB", and deletes only when the
		/// stored position is above 0.0. A null titleId throws NullReferenceException.
		/// </summary>
		public void DeleteLastPlayPosition(string titleId)
		{
			if (this.GetLastPlayPosition(titleId.Trim(new char[] { '{', '}' })) > 0.0)
			{
				Settings.Registry.DeleteLastPlayPosition(titleId.Trim(new char[] { '{', '}' }));
			}
		}

		/// <summary>
		/// Uses the same brace-stripped id as UpdateLastPlayPosition and DeleteLastPlayPosition, so
		/// braced and bare ids find the same entry.
		/// </summary>
		public double GetLastPlayPosition(string titleId)
		{
			return Settings.Registry.GetLastPlayPosition(titleId.Trim(new char[] { '{', '}' }));
		}

		/// <summary>
		/// Sets defaults in memory only, and Save is needed to persist them. MuteOn,
		/// LastVolumeSetting, RepeatOn, DownloadMode and the three per-warning flags keep their
		/// current values.
		/// </summary>
		public void Reset()
		{
			this.ShowToolTips = false;
			this.DontShowMeAgainWarning = false;
			this.PreferredFixedDrive = "";
			this.WarningOfMinimalAvailableSpace = "";
			this.PreferredVideoSizeMode = DefaultPreferences.PreferredVideoSizeMode;
			this.ResumePlaybackMode = DefaultPreferences.ResumePlaybackIndex;
			this.PreferredBurner = "";
			this.CurrentBurnerWriteSpeed = "";
			this.EjectDiscAfterBurn = true;
			this.EnableErrorLog = true;
			this.ErrorLogFile = DefaultPreferences.ErrorLogFile;
			this.CheckForUpdateOnStartup = false;
			this.ShowOnlyRental = false;
		}

		/// <summary>
		/// Stored ints map with != 0 for most flags but with == 1 for MuteOn, RepeatOn and the
		/// warning flags. A stored 2 therefore reads as true for EjectDiscAfterBurn but false for
		/// MuteOn. Enum values are cast without range checks.
		/// </summary>
		public void Restore()
		{
			this.ShowToolTips = Settings.Registry.ShowToolTips != 0;
			// This runs before the three warning flags below are read, so any values this setter
			// forces to 1 are then replaced by the stored ones.
			this.DontShowMeAgainWarning = Settings.Registry.DontShowAgainWarning != 0;
			this.PreferredFixedDrive = Settings.Registry.BurnRightHDlocation;
			this.WarningOfMinimalAvailableSpace = Settings.Registry.HardDriveSpaceAllocated;
			this.PreferredVideoSizeMode = (EnumVideoSizeMode)Settings.Registry.VideoSizeMode;
			this.ResumePlaybackMode = (EnumResumePlaybackMode)Settings.Registry.ResumePrevViewTitle;
			this.PreferredBurner = Settings.Registry.CurrentBurner;
			this.CurrentBurnerWriteSpeed = Settings.Registry.CurrentBurnerSpeed;
			this.EjectDiscAfterBurn = Settings.Registry.EjectDiscAfterBurn != 0;
			this.EnableErrorLog = Settings.Registry.EnableErrorLog != 0;
			this.ErrorLogFile = Settings.Registry.ErrorLogFile;
			this.CheckForUpdateOnStartup = Settings.Registry.CheckForUpdateOnStartup != 0;
			this.MuteOn = Settings.Registry.MuteOn == 1;
			this.LastVolumeSetting = Settings.Registry.LastVolumeSetting;
			this.RepeatOn = Settings.Registry.RepeatOn == 1;
			this.ShowTouchGesturesInfoWarning = Settings.Registry.ShowTouchGesturesInfoWarning == 1;
			this.ShowNetbookBurnWarning = Settings.Registry.ShowNetbookBurnWarning == 1;
			this.ShowCancelWhileFinalizeWarning = Settings.Registry.ShowCancelWhileFinalizeWarning == 1;
			this.DownloadMode = (EnumDownloadMode)Settings.Registry.DownloadMode;
			this.ShowOnlyRental = Settings.Registry.ShowOnlyRental != 0;
		}

		/// <summary>
		/// Writes every cached field back, with flags as 1 or 0 and enums as their int values.
		/// MovieListSortType is not included, since it is never cached.
		/// </summary>
		public void Save()
		{
			Settings.Registry.ShowToolTips = this.ShowToolTips ? 1 : 0;
			Settings.Registry.DontShowAgainWarning = this.DontShowMeAgainWarning ? 1 : 0;
			Settings.Registry.CheckForUpdateOnStartup = this.CheckForUpdateOnStartup ? 1 : 0;
			Settings.Registry.BurnRightHDlocation = this.PreferredFixedDrive;
			Settings.Registry.HardDriveSpaceAllocated = this.WarningOfMinimalAvailableSpace;
			Settings.Registry.ResumePrevViewTitle = (int)this.ResumePlaybackMode;
			Settings.Registry.VideoSizeMode = (int)this.PreferredVideoSizeMode;
			Settings.Registry.CurrentBurner = this.PreferredBurner;
			Settings.Registry.CurrentBurnerSpeed = this.CurrentBurnerWriteSpeed;
			Settings.Registry.EjectDiscAfterBurn = this.EjectDiscAfterBurn ? 1 : 0;
			Settings.Registry.EnableErrorLog = this.EnableErrorLog ? 1 : 0;
			Settings.Registry.ErrorLogFile = this.ErrorLogFile;
			Settings.Registry.MuteOn = this.MuteOn ? 1 : 0;
			Settings.Registry.LastVolumeSetting = this.LastVolumeSetting;
			Settings.Registry.RepeatOn = this.RepeatOn ? 1 : 0;
			Settings.Registry.ShowTouchGesturesInfoWarning = this.ShowTouchGesturesInfoWarning ? 1 : 0;
			Settings.Registry.ShowNetbookBurnWarning = this.ShowNetbookBurnWarning ? 1 : 0;
			Settings.Registry.ShowCancelWhileFinalizeWarning = this.ShowCancelWhileFinalizeWarning ? 1 : 0;
			Settings.Registry.DownloadMode = (int)this.DownloadMode;
			Settings.Registry.ShowOnlyRental = this.ShowOnlyRental ? 1 : 0;
		}

		/// <summary>
		/// Title ids are stored without surrounding braces, so "{AB}" and "AB" update the same
		/// entry.
		/// </summary>
		public void UpdateLastPlayPosition(string titleId, double position)
		{
			Settings.Registry.UpdateLastPlayPosition(titleId.Trim(new char[] { '{', '}' }), position);
		}
	}
}
