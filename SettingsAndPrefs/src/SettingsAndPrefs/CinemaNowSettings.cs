/*
 * Keeps one static string dictionary of options that Load fills from the allSettings text of an
 * AlneVik.EvbeTecSettingsClass COM object, and that Save writes back as text. Each typed property
 * reads or writes one key, storing flags as "1" or "0" and numbers as decimal text. Load must
 * succeed before any property is used, since the dictionary is null until then and a missing key
 * throws KeyNotFoundException. RestoreDefaults changes only the in-memory values, so Save must
 * follow for them to be kept. AuthorizeMachine and RevokeMachine each create their own COM
 * instance and pass its result code through.
 */
namespace SettingsAndPrefs
{
	using Framework;
	using Framework.UTrace;
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;
	using System.Text;

	public class CinemaNowSettings
	{
		/// <summary>
		/// Result of the last Load that returned; it stays false until one succeeds.
		/// </summary>
		private static bool _bIsLoaded;

		/// <summary>
		/// CSIDL value for the all-users video folder, passed to SHGetFolderPath in
		/// GetDefaultVideoFolder.
		/// </summary>
		private const int CSIDL_COMMON_VIDEO = 55;

		/// <summary>
		/// Capacity in characters of the buffer given to SHGetFolderPath, matching the Windows path
		/// length limit.
		/// </summary>
		private const int MAX_PATH = 260;

		/// <summary>
		/// Key/value store behind every property. It is null until FromJavascript replaces it, and
		/// it is replaced whole rather than merged, so keys absent from the loaded text disappear.
		/// </summary>
		private static Dictionary<string, string> dictionary;

		/// <summary>
		/// This getter and the flag getters below treat only "1" as true; any other stored text,
		/// such as "true" or "", reads as false.
		/// </summary>
		public static bool AdultFilter
		{
			get
			{
				return CinemaNowSettings.dictionary["ADULTFILTER"] == "1";
			}
			set
			{
				CinemaNowSettings.dictionary["ADULTFILTER"] = (value ? "1" : "0");
			}
		}

		public static bool AutoResumeDownload
		{
			get
			{
				return CinemaNowSettings.dictionary["AUTORESUMEDOWNLOAD"] == "1";
			}
			set
			{
				CinemaNowSettings.dictionary["AUTORESUMEDOWNLOAD"] = (value ? "1" : "0");
			}
		}

		public static bool AutoUpdate
		{
			get
			{
				return CinemaNowSettings.dictionary["AUTOUPDATE"] == "1";
			}
			set
			{
				CinemaNowSettings.dictionary["AUTOUPDATE"] = (value ? "1" : "0");
			}
		}

		/// <summary>
		/// Convert.ToInt32 returns 0 for a null value and throws FormatException for non-numeric
		/// text such as "abc".
		/// </summary>
		public static int AutoUpdateDays
		{
			get
			{
				return Convert.ToInt32(CinemaNowSettings.dictionary["AUTOUPDATEDAYS"]);
			}
			set
			{
				CinemaNowSettings.dictionary["AUTOUPDATEDAYS"] = value.ToString();
			}
		}

		public static bool DeleteExpiredRentals
		{
			get
			{
				return CinemaNowSettings.dictionary["DELETEEXPIRED"] == "1";
			}
			set
			{
				CinemaNowSettings.dictionary["DELETEEXPIRED"] = (value ? "1" : "0");
			}
		}

		public static bool DidYouKnowMessage
		{
			get
			{
				return CinemaNowSettings.dictionary["DYKMESSAGE"] == "1";
			}
			set
			{
				CinemaNowSettings.dictionary["DYKMESSAGE"] = (value ? "1" : "0");
			}
		}

		public static bool DownloadPortableFirst
		{
			get
			{
				return CinemaNowSettings.dictionary["PORTABLEFIRST"] == "1";
			}
			set
			{
				CinemaNowSettings.dictionary["PORTABLEFIRST"] = (value ? "1" : "0");
			}
		}

		public static bool IsLoaded
		{
			get
			{
				return CinemaNowSettings._bIsLoaded;
			}
		}

		/// <summary>
		/// Text properties return the stored string unchanged and accept null, which
		/// ToSettingsString then writes as empty text.
		/// </summary>
		public static string MachineName
		{
			get
			{
				return CinemaNowSettings.dictionary["MACHINENAME"];
			}
			set
			{
				CinemaNowSettings.dictionary["MACHINENAME"] = value;
			}
		}

		public static string MediaLoc
		{
			get
			{
				return CinemaNowSettings.dictionary["MEDIALOC"];
			}
			set
			{
				CinemaNowSettings.dictionary["MEDIALOC"] = value;
			}
		}

		public static bool NotifyBeforeExpire
		{
			get
			{
				return CinemaNowSettings.dictionary["NOTIFYBEFOREEXPIRE"] == "1";
			}
			set
			{
				CinemaNowSettings.dictionary["NOTIFYBEFOREEXPIRE"] = (value ? "1" : "0");
			}
		}

		public static int NotifyBeforeExpireHours
		{
			get
			{
				return Convert.ToInt32(CinemaNowSettings.dictionary["NOTIFYBEFOREEXPIREHOURS"]);
			}
			set
			{
				CinemaNowSettings.dictionary["NOTIFYBEFOREEXPIREHOURS"] = value.ToString();
			}
		}

		public static bool NotifyBeginWatch
		{
			get
			{
				return CinemaNowSettings.dictionary["NOTIFYBEGINWATCH"] == "1";
			}
			set
			{
				CinemaNowSettings.dictionary["NOTIFYBEGINWATCH"] = (value ? "1" : "0");
			}
		}

		public static bool NotifyDownloadComplete
		{
			get
			{
				return CinemaNowSettings.dictionary["NOTIFYDLCOMPLETE"] == "1";
			}
			set
			{
				CinemaNowSettings.dictionary["NOTIFYDLCOMPLETE"] = (value ? "1" : "0");
			}
		}

		public static bool NotifyDownloadStartStop
		{
			get
			{
				return CinemaNowSettings.dictionary["NOTIFYDLSTART"] == "1";
			}
			set
			{
				CinemaNowSettings.dictionary["NOTIFYDLSTART"] = (value ? "1" : "0");
			}
		}

		public static bool NotifyEnabled
		{
			get
			{
				return CinemaNowSettings.dictionary["NOTIFYENABLED"] == "1";
			}
			set
			{
				CinemaNowSettings.dictionary["NOTIFYENABLED"] = (value ? "1" : "0");
			}
		}

		public static bool NotifyRemoveExpired
		{
			get
			{
				return CinemaNowSettings.dictionary["NOTIFYREMEXPIRED"] == "1";
			}
			set
			{
				CinemaNowSettings.dictionary["NOTIFYREMEXPIRED"] = (value ? "1" : "0");
			}
		}

		public static int NotifyTrayTimer
		{
			get
			{
				return Convert.ToInt32(CinemaNowSettings.dictionary["NOTIFYTRAYTIMER"]);
			}
			set
			{
				CinemaNowSettings.dictionary["NOTIFYTRAYTIMER"] = value.ToString();
			}
		}

		public static string ProxyPassword
		{
			get
			{
				return CinemaNowSettings.dictionary["PROXYPASSWORD"];
			}
			set
			{
				CinemaNowSettings.dictionary["PROXYPASSWORD"] = value;
			}
		}

		public static string ProxyServer
		{
			get
			{
				return CinemaNowSettings.dictionary["PROXYSERVER"];
			}
			set
			{
				CinemaNowSettings.dictionary["PROXYSERVER"] = value;
			}
		}

		public static string ProxyUser
		{
			get
			{
				return CinemaNowSettings.dictionary["PROXYUSERNAME"];
			}
			set
			{
				CinemaNowSettings.dictionary["PROXYUSERNAME"] = value;
			}
		}

		public static bool StartupLaunch
		{
			get
			{
				return CinemaNowSettings.dictionary["STARTUPLAUNCH"] == "1";
			}
			set
			{
				CinemaNowSettings.dictionary["STARTUPLAUNCH"] = (value ? "1" : "0");
			}
		}

		public CinemaNowSettings()
		{
		}

		/// <summary>
		/// Returns false after tracing an error for null or empty input, and throws
		/// ArgumentException for a wrong header, trailer or entry. The held dictionary changes only
		/// on success. Example: header followed by A"]="1";__a["B"]="0"; loses the header and the
		/// final "; to give A"]="1";__a["B"]="0. That splits into A"]="1 and B"]="0 and yields A=1
		/// and B=0.
		/// </summary>
		private static bool FromJavascript(string strJavascript)
		{
			if (string.IsNullOrEmpty(strJavascript))
			{
				TraceOut.Error("Fail to load CNMM settings, please make sure don't open CNMM option dialog at the same time.");
				return false;
			}
			string separator = "[%_]";
			string keyPrefix = "__a[\"";
			string valueSeparator = "\"]=\"";
			string suffix = "\";";
			string[] headerParts = new string[] { "1", separator, "0", separator, "__a", separator, "var __a = new Array;", keyPrefix };
			string header = string.Concat(headerParts);
			if (!strJavascript.StartsWith(header) || !strJavascript.EndsWith(suffix))
			{
				throw new ArgumentException("Invalid settings string.");
			}
			strJavascript = strJavascript.Substring(header.Length, strJavascript.Length - header.Length - suffix.Length);
			string[] entrySeparators = new string[1];
			entrySeparators[0] = suffix + keyPrefix;
			// RemoveEmptyEntries drops empty pieces, so a body with no entries yields an empty
			// dictionary and a true result rather than an error.
			string[] entries = strJavascript.Split(entrySeparators, StringSplitOptions.RemoveEmptyEntries);
			// Read into a new dictionary that replaces the held one only when every entry is good.
			Dictionary<string, string> read = new Dictionary<string, string>();
			for (int i = 0; i < entries.Length; i++)
			{
				string entry = entries[i];
				int index = entry.IndexOf(valueSeparator);
				// An index of 0 means an empty key and -1 means no separator; either one rejects
				// the whole string.
				if (index <= 0)
				{
					throw new ArgumentException("Invalid settings string.");
				}
				string key = entry.Substring(0, index);
				// The value is everything after the first separator, so a value may itself contain
				// the separator text.
				string value = entry.Substring(index + valueSeparator.Length, entry.Length - index - valueSeparator.Length);
				// Add throws ArgumentException on a duplicate key, which aborts the parse and
				// leaves the held dictionary as it was.
				read.Add(key, value);
			}
			CinemaNowSettings.dictionary = read;
			return true;
		}

		/// <summary>
		/// P/Invoke of the shell folder lookup; it returns an HRESULT, which GetDefaultVideoFolder
		/// treats as success only when it is 0.
		/// </summary>
		[DllImport("shell32.dll")]
		private static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken, uint dwFlags, [Out] StringBuilder pszPath);

		/// <summary>
		/// Reads the whole settings text from a fresh COM instance and releases that instance after
		/// parsing. Returns false for empty text; an ArgumentException from parsing propagates and
		/// leaves IsLoaded unchanged.
		/// </summary>
		public static bool Load()
		{
			AlneVik.EvbeTecSettingsClass cinemaNowSettingsClass = new AlneVik.EvbeTecSettingsClass();
			CinemaNowSettings._bIsLoaded = CinemaNowSettings.FromJavascript(cinemaNowSettingsClass.allSettings);
			Marshal.ReleaseComObject(cinemaNowSettingsClass);
			return CinemaNowSettings._bIsLoaded;
		}

		/// <summary>
		/// Passes the literal 1 to the COM RevokeMachine call and returns its result code
		/// unchanged.
		/// </summary>
		public static int RevokeMachine()
		{
			AlneVik.EvbeTecSettingsClass cinemaNowSettingsClass = new AlneVik.EvbeTecSettingsClass();
			int result = cinemaNowSettingsClass.RevokeMachine(1);
			Marshal.ReleaseComObject(cinemaNowSettingsClass);
			return result;
		}

		/// <summary>
		/// Serialises the dictionary with ToSettingsString and assigns the text to allSettings of a
		/// new COM instance. It throws NullReferenceException if Load has never filled the
		/// dictionary.
		/// </summary>
		public static void Save()
		{
			AlneVik.EvbeTecSettingsClass cinemaNowSettingsClass = new AlneVik.EvbeTecSettingsClass();
			cinemaNowSettingsClass.allSettings = CinemaNowSettings.ToSettingsString();
			Marshal.ReleaseComObject(cinemaNowSettingsClass);
		}

		public static int AuthorizeMachine()
		{
			AlneVik.EvbeTecSettingsClass cinemaNowSettingsClass = new AlneVik.EvbeTecSettingsClass();
			int result = cinemaNowSettingsClass.AuthorizeMachine();
			Marshal.ReleaseComObject(cinemaNowSettingsClass);
			return result;
		}

		/// <summary>
		/// Returns the all-users video folder with "\CinemaNow" appended. If SHGetFolderPath
		/// reports any nonzero result, it returns the per-user application data folder with the
		/// same suffix instead.
		/// </summary>
		private static string GetDefaultVideoFolder()
		{
			StringBuilder stringBuilder = new StringBuilder(MAX_PATH);
			if (CinemaNowSettings.SHGetFolderPath(IntPtr.Zero, CSIDL_COMMON_VIDEO, IntPtr.Zero, 0, stringBuilder) != 0)
			{
				return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)+"\\CinemaNow";
			}
			return stringBuilder.ToString()+"\\CinemaNow";
		}

		/// <summary>
		/// Sets only a subset of keys: AdultFilter, AutoUpdate, AutoUpdateDays, DidYouKnowMessage
		/// and MachineName keep their values. It needs a loaded dictionary, and nothing is
		/// persisted until Save is called.
		/// </summary>
		public static void RestoreDefaults()
		{
			CinemaNowSettings.StartupLaunch = false;
			CinemaNowSettings.MediaLoc = CinemaNowSettings.GetDefaultVideoFolder();
			CinemaNowSettings.DownloadPortableFirst = false;
			CinemaNowSettings.DeleteExpiredRentals = false;
			CinemaNowSettings.AutoResumeDownload = true;
			CinemaNowSettings.ProxyServer = "";
			CinemaNowSettings.ProxyUser = "";
			CinemaNowSettings.ProxyPassword = "";
			CinemaNowSettings.NotifyEnabled = true;
			CinemaNowSettings.NotifyTrayTimer = 2;
			CinemaNowSettings.NotifyBeforeExpire = true;
			CinemaNowSettings.NotifyBeforeExpireHours = 2;
			CinemaNowSettings.NotifyRemoveExpired = true;
			CinemaNowSettings.NotifyDownloadStartStop = true;
			CinemaNowSettings.NotifyDownloadComplete = true;
			CinemaNowSettings.NotifyBeginWatch = true;
		}

		/// <summary>
		/// Builds KEY=VALUE; pairs in dictionary enumeration order. For example, {A:"1", B:"0"}
		/// gives "A=1;B=0;", and an empty dictionary gives "".
		/// </summary>
		private static string ToSettingsString()
		{
			string result = "";
			foreach (KeyValuePair<string, string> keyValuePair in CinemaNowSettings.dictionary)
			{
				string previous = result;
				string[] parts = new string[] { previous, keyValuePair.Key, "=", keyValuePair.Value, ";" };
				result = string.Concat(parts);
			}
			return result;
		}
	}
}
