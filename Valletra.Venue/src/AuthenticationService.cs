/*
 * Manages a user's sign-in to a download web service and the calls made through it. A single
 * instance is created by the static constructor and restores a remembered sign-in from user
 * settings. A static service proxy is built lazily on first use: it attaches device settings and
 * the stored token, and checks that token with the server once. SignIn, CreateAccount and SignOut
 * update the token, Username and IsSignedIn, then persist them. Stored tokens are hex text of
 * bytes protected for the current Windows user, and tokens in an older DES form are converted when
 * read. A worker thread pages through the user's purchased videos and passes the full list to
 * MyVideosRefreshed.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Globalization;
using System.Net;

using Microsoft.Win32;
using System.Configuration;
using System.Threading;

using Microsoft.Web.Services3.Design;
using Microsoft.Web.Services3.Security.Tokens;

using Valletra.Venue.CNDownloadAPI;
using Framework.UTrace;
using System.Collections.Generic;
 
namespace Valletra.Venue
{
    #region Delegates and Event Args

    /// <summary>
    /// Handlers receive a null sender and the new IsSignedIn value in the event args.
    /// </summary>
    public delegate void IsSignedInChangedEventHandler(object o, IsSignedInChangedEventArgs e);

    /// <summary>
    /// Handlers receive a null sender, the response code (-1 when cancelled or unmatched) and the
    /// cancelled flag.
    /// </summary>
    public delegate void ForgotPasswordEmailSentEventHandler(object o,
        ForgotPasswordEmailSentEventArgs e);

    #endregion

    /// <summary>
    /// Events are raised synchronously on the thread that changed the state, except
    /// MyVideosRefreshed, which is called on the refresh thread.
    /// </summary>
    public sealed class AuthenticationService
    {
        /// <summary>
        /// A saved sign-in is restored only if the last login was less than this many days ago.
        /// </summary>
        private const Int32 KEEP_SIGN_IN_DAYS = 30;

        // Key material and service credentials (encrypted with createString) are placeholders.
        private static readonly byte[] CryptKey = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
        /// <summary>
        /// The same key and IV feed the DES transforms in both getString and createString, so any
        /// data read by getString must have been made with this pair.
        /// </summary>
        private static readonly byte[] CryptIV = new byte[] { 0x08, 0x07, 0x06, 0x05, 0x04, 0x03, 0x02, 0x01 };
        /// <summary>
        /// Both arrays are decrypted by getString into the service-level user name and password
        /// sent with every proxy request.
        /// </summary>
        private static readonly byte[] ServiceUserNameData = new byte[] { 0x00 };
        private static readonly byte[] ServicePasswordData = new byte[] { 0x00 };

        /// <summary>
        /// Set first in the static constructor, so RestoreFromSettings runs before the registry
        /// values are read.
        /// </summary>
        private static readonly AuthenticationService _instance;
        /// <summary>
        /// Not rebuilt in this class once created, so later sign-ins only change its
        /// DeviceSettingsValue.AuthToken.
        /// </summary>
        private static DownloadAuthenticate _DownloadAPI;

        /// <summary>
        /// Holds the boxed Guid of the latest forgot-password request, and is compared by reference
        /// in the completion handler.
        /// </summary>
        private object _forgotPassUserState;
        private bool _IsSignedIn;
        private Thread _refreshVideoListThread;
        private bool _IsRefreshingVideoList;

        public delegate void MyVideosRefreshedEventHandler(TitleListingPurchased[] titles);

        public MyVideosRefreshedEventHandler MyVideosRefreshed;

        #region Shared (public) events and functions

        public event IsSignedInChangedEventHandler IsSignedInChanged;
        public event EventHandler AccountCreated;
        public event ForgotPasswordEmailSentEventHandler ForgotPasswordEmailSent;

        /// <summary>
        /// The instance must not touch DownloadAPI while it is being built, because CNMMAppGuid is
        /// still unset at that point. RestoreFromSettings does not touch it.
        /// </summary>
        static AuthenticationService()
        {
            _instance = new AuthenticationService();

            string version, guid, clientName;
            GetCNMMInfo(out version, out guid, out clientName);
            CNMMVersion = version;
            CNMMAppGuid = guid;
            CNMMClientName = clientName;
        }

        private AuthenticationService()
        {
            RestoreFromSettings();
        }

        public static AuthenticationService Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// On first access this may change IsSignedIn, save settings while converting an old-form
        /// token, and make one network call. Exceptions other than WebException from checkAuthToken
        /// propagate to the caller.
        /// </summary>
        public static DownloadAuthenticate DownloadAPI
        {
            get
            {
                if (_DownloadAPI == null)
                {
                    Policy policy = new Policy();
                    policy.Assertions.Add(new UsernameOverTransportAssertion());

                    DeviceSettings deviceSettings = new DeviceSettings();
                    deviceSettings.DestinationTypeID = 1;
                    deviceSettings.DestinationUniqueID = CNMMAppGuid;
                    deviceSettings.APIKey = SettingsAndPrefs.Settings.ApiKey;

                    // Settings can claim a sign-in while the token is blank, for example after a
                    // partial save. In that case the instance falls back to signed out.
                    if (Instance.IsSignedIn)
                    {
                        string token = Properties.Settings.Default.Token;
                        if (token.Length == 0)
                        {
                            Instance.IsSignedIn = false;
                            deviceSettings.AuthToken = "";
                        }
                        else
                        {
                            deviceSettings.AuthToken = ReadStoredToken(token);
                        }
                    }
                    else
                    {
                        deviceSettings.AuthToken = "";
                    }

                    _DownloadAPI = new DownloadAuthenticate();
                    // Service credentials are sent as a hashed-password username token, and the
                    // policy requires them to travel over the transport.
                    _DownloadAPI.SetClientCredential<UsernameToken>(new UsernameToken(
                        getString(ServiceUserNameData),
                        getString(ServicePasswordData),
                        PasswordOption.SendHashed));
                    _DownloadAPI.SetPolicy(policy);
                    _DownloadAPI.DeviceSettingsValue = deviceSettings;

                    // An optional app setting overrides the endpoint built into the proxy, and an
                    // empty value keeps that default.
                    string url = ConfigurationManager.AppSettings["DownloadAuthenticateURL"];
                    if (!string.IsNullOrEmpty(url))
                    {
                        _DownloadAPI.Url = url;
                    }
                    _DownloadAPI.EnableDecompression = true;

                    // The restored token is checked with the server once per process. A rejected
                    // token or a network failure clears it and sets IsSignedIn to false, but the
                    // saved settings are left unchanged.
                    if (Instance.IsSignedIn)
                    {
                        try
                        {
                            if (!_DownloadAPI.checkAuthToken())
                            {
                                _DownloadAPI.DeviceSettingsValue.AuthToken = "";
                                Instance.IsSignedIn = false;
                            }
                        }
                        catch (WebException)
                        {
                            _DownloadAPI.DeviceSettingsValue.AuthToken = "";
                            Instance.IsSignedIn = false;
                        }
                    }
                }
                return _DownloadAPI;
            }
        }

        /// <summary>
        /// Returns three empty strings if the registry key is missing or either value is empty. The
        /// machine name is only fetched once both values exist.
        /// </summary>
        public static void GetCNMMInfo(out string version, out string guid, out string clientName)
        {
            version = string.Empty;
            guid = string.Empty;
            clientName = string.Empty;

            RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\EvbeTec\\MediaManager");
            if (key == null)
            {
                return;
            }

            string appVersion = key.GetValue("AppVer") as string;
            string appGuid = key.GetValue("AppGuid") as string;
            key.Close();

            if (string.IsNullOrEmpty(appVersion) || string.IsNullOrEmpty(appGuid))
            {
                return;
            }

            // The split parts are used only for this check; the full version string is returned as
            // read.
            string[] parts = appVersion.Split(new char[] { '.' });
            if (parts == null || parts.Length == 0)
            {
                return;
            }

            guid = appGuid;
            version = appVersion;

            AlneVik.EvbeTecCtrl control = new AlneVik.EvbeTecCtrlClass();
            clientName = control.GetMachineName();
        }

        public static string CNMMVersion { get; private set; }
        public static string CNMMAppGuid { get; private set; }
        public static string CNMMClientName { get; private set; }

        #endregion

        #region Token storage

        /// <summary>
        /// Decrypts data with the DES key and IV and returns the first line. The trailing newline
        /// written by createString is dropped by ReadLine.
        /// </summary>
        private static string getString(byte[] data)
        {
            using (MemoryStream input = new MemoryStream(data))
            {
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                using (CryptoStream crypto = new CryptoStream(input, des.CreateDecryptor(CryptKey, CryptIV), CryptoStreamMode.Read))
                using (StreamReader reader = new StreamReader(crypto))
                {
                    return reader.ReadLine();
                }
            }
        }

        /// <summary>
        /// Inverse of getString: it writes the text plus a newline through the DES encryptor.
        /// Closing the writer flushes the final padded block before ToArray reads the output.
        /// </summary>
        private static byte[] createString(string PlainText)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            MemoryStream output = new MemoryStream();
            CryptoStream crypto = new CryptoStream(output, des.CreateEncryptor(CryptKey, CryptIV), CryptoStreamMode.Write);
            StreamWriter writer = new StreamWriter(crypto);
            writer.WriteLine(PlainText);
            writer.Close();
            crypto.Close();
            byte[] result = output.ToArray();
            output.Close();
            return result;
        }

        /// <summary>
        /// A null token is stored as empty. Protection uses no extra entropy and the current-user
        /// scope, so only the same Windows user can read it back.
        /// </summary>
        private static string ProtectToken(string token)
        {
            byte[] plain = Encoding.UTF8.GetBytes(token ?? string.Empty);
            return ToHexString(ProtectedData.Protect(plain, null, DataProtectionScope.CurrentUser));
        }

        /// <summary>
        /// Bad hex throws in ToBytes before the try, and a failure inside getString in the fallback
        /// also propagates.
        /// </summary>
        private static string ReadStoredToken(string hex)
        {
            byte[] data = ToBytes(hex);
            try
            {
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(data, null, DataProtectionScope.CurrentUser));
            }
            catch (CryptographicException)
            {
                // Tokens saved by earlier versions are read once and stored again in the current form.
                string token = getString(data);
                // The token is saved again in the protected form, so the fallback runs only once.
                Properties.Settings.Default.Token = ProtectToken(token);
                Properties.Settings.Default.Save();
                return token;
            }
        }

        /// <summary>
        /// Uppercase, two digits per byte: {0x0A, 0xFF} gives "0AFF". Null input gives an empty
        /// string.
        /// </summary>
        private static string ToHexString(byte[] bytes)
        {
            string result = string.Empty;
            if (bytes != null)
            {
                StringBuilder builder = new StringBuilder();
                foreach (byte b in bytes)
                {
                    builder.Append(b.ToString("X2"));
                }
                result = builder.ToString();
            }
            return result;
        }

        /// <summary>
        /// Reads pairs of hex digits: "0AFF" gives {10, 255}. An odd trailing digit is ignored.
        /// </summary>
        private static byte[] ToBytes(string hex)
        {
            int count = hex.Length / 2;
            byte[] result = new byte[count];
            for (int i = 0; i < count; i++)
            {
                result[i] = byte.Parse(hex.Substring(2 * i, 2), NumberStyles.HexNumber);
            }
            return result;
        }

        /// <summary>
        /// IsSignedIn must already be set before this is called, because the branch decides whether
        /// the token is kept or cleared.
        /// </summary>
        private void SaveToSettings()
        {
            if (IsSignedIn)
            {
                Properties.Settings.Default.Token = ProtectToken(DownloadAPI.DeviceSettingsValue.AuthToken);
                Properties.Settings.Default.UserName = Username;
                Properties.Settings.Default.Login = DateTime.Now;
            }
            else
            {
                Properties.Settings.Default.Token = "";
                Properties.Settings.Default.UserName = "";
                // MaxValue marks "no login". RestoreFromSettings only calls AddDays on it when a
                // user name is present, which avoids an overflow because this branch clears the
                // name.
                Properties.Settings.Default.Login = DateTime.MaxValue;
            }
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Only the name and flag are restored here. The token is read later, when DownloadAPI is
        /// first built, and the AuthToken property stays unset.
        /// </summary>
        private void RestoreFromSettings()
        {
            Properties.Settings.Default.Reload();
            string userName = Properties.Settings.Default.UserName;
            // A login 10 days ago passes, because the limit is still 20 days ahead; one 31 days
            // ago fails. The name check must come first, for the reason given at SaveToSettings.
            if (userName.Length > 0 &&
                Properties.Settings.Default.Login.AddDays(KEEP_SIGN_IN_DAYS) > DateTime.Now)
            {
                Username = userName;
                IsSignedIn = true;
            }
        }

        /// <summary>
        /// Restores default settings without changing this instance's fields.
        /// </summary>
        private void ResetSettings()
        {
            Properties.Settings.Default.Reset();
        }

        #endregion

        #region Access to internal state

        /// <summary>
        /// The setter raises IsSignedInChanged on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public bool IsSignedIn
        {
            get
            {
                return _IsSignedIn;
            }
            set
            {
                _IsSignedIn = value;
                OnIsSignedInChanged(_IsSignedIn);
            }
        }

        public bool IsRefreshingVideoList
        {
            get
            {
                return _IsRefreshingVideoList;
            }
        }
        #endregion

        #region Authenticate API is used to authenticate the user (not the device).

        public string Username 
        { 
            get; 
            private set; 
        }

        public string AuthToken
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the server response code, where 0 means success, or -1, -2 or -3 after an
        /// exception. A non-zero code changes no state.
        /// </summary>
        public int SignIn(string username, string password)
        {
            int result = -1;
            try
            {
                AuthorizeDeviceResponse response = DownloadAPI.loginUser(username, password, CNMMClientName, CNMMVersion);
                result = response.ResponseCode;
                if (response.ResponseCode == 0)
                {
                    AuthToken = response.AuthToken;
                    Username = username;
                    // The token goes onto the proxy before IsSignedIn is raised, so handlers
                    // already see it, and SaveToSettings reads it from there.
                    DownloadAPI.DeviceSettingsValue.AuthToken = AuthToken;
                    IsSignedIn = true;
                    SaveToSettings();
                }
            }
            catch (Exception ex)
            {
                // If the exception comes after a response arrived, result already holds that code,
                // and GetFailureCode keeps it unless the message matches.
                SignOut();
                result = GetFailureCode(ex, result);
            }
            return result;
        }

        /// <summary>
        /// Clears both the property and the proxy token, then persists the signed-out state.
        /// </summary>
        public void SignOut()
        {
            AuthToken = string.Empty;
            Username = string.Empty;
            DownloadAPI.DeviceSettingsValue.AuthToken = string.Empty;
            IsSignedIn = false;
            SaveToSettings();
        }

        public void CancelForgotPasswordEmail()
        {
            DownloadAPI.CancelAsync(_forgotPassUserState);
        }

        public void SendForgotPasswordEmail(string email)
        {
            // A new state object per request ties the completion and CancelForgotPasswordEmail to
            // this request only.
            _forgotPassUserState = Guid.NewGuid();
            DownloadAPI.emailPasswordCompleted += new emailPasswordCompletedEventHandler(DownloadAPI_emailPasswordCompleted);
            DownloadAPI.emailPasswordAsync(email, "http://www.cinemanow.com", "CinemaNow", _forgotPassUserState);
        }

        private void DownloadAPI_emailPasswordCompleted(object sender, emailPasswordCompletedEventArgs e)
        {
            // The handler detaches itself, since SendForgotPasswordEmail attaches a new one on
            // each call.
            DownloadAPI.emailPasswordCompleted -= new emailPasswordCompletedEventHandler(DownloadAPI_emailPasswordCompleted);

            int result = -1;
            // Reading e.Result throws when the call failed, so it is wrapped. GetFailureCode walks
            // to the inner exception for the message.
            if (!e.Cancelled && e.UserState == _forgotPassUserState)
            {
                try
                {
                    if (e.Result != null)
                    {
                        result = e.Result.ResponseCode;
                    }
                }
                catch (Exception ex)
                {
                    result = GetFailureCode(ex, result);
                }
            }
            // Raised in every case: with -1 when cancelled, or when the state belongs to an
            // earlier request.
            OnForgotPasswordEmailSent(result, e.Cancelled);
        }

        /// <summary>
        /// Works like SignIn, except that AccountCreated fires before the settings are saved, and
        /// an exception does not sign the user out.
        /// </summary>
        public int CreateAccount(string userName, string password, string firstName, string lastName, string gender, string age, string email)
        {
            int result = -1;
            try
            {
                AuthorizeDeviceResponse response = DownloadAPI.registerUser(userName, password, firstName, lastName, gender, age, email, CNMMClientName, CNMMVersion);
                result = response.ResponseCode;
                if (response.ResponseCode == 0)
                {
                    AuthToken = response.AuthToken;
                    Username = userName;
                    DownloadAPI.DeviceSettingsValue.AuthToken = AuthToken;
                    IsSignedIn = true;
                    OnAccountCreated();
                    SaveToSettings();
                }
            }
            catch (Exception ex)
            {
                result = GetFailureCode(ex, result);
            }
            return result;
        }

        public int SetUserBillingInfo(string ccNum, string ccExp, string fullName, string address, string address2, string city, string state, string country, string zip, string email)
        {
            int result = -1;
            try
            {
                StandardResponse response = DownloadAPI.setUserBillingInfo(ccNum, ccExp, fullName, address, address2, city, state, country, zip, email);
                result = response.ResponseCode;
            }
            catch (Exception ex)
            {
                result = GetFailureCode(ex, result);
            }
            return result;
        }

        public int GetBillingInfo(out BillingInfo info)
        {
            int result = -1;
            info = null;
            // When signed out, no request is made: the method returns -1 and info stays null.
            if (IsSignedIn)
            {
                try
                {
                    BillingInfoResponse response = DownloadAPI.getBillingInfo();
                    result = response.ResponseCode;
                    if (response.ResponseCode == 0)
                    {
                        info = new BillingInfo(response.CCLastFour, response.CCTypeId, response.CCType);
                    }
                }
                catch (Exception ex)
                {
                    result = GetFailureCode(ex, result);
                }
            }
            return result;
        }

        // Maps network (-2) and clock (-3) failures from the innermost exception; otherwise keeps the given code.
        private static int GetFailureCode(Exception ex, int code)
        {
            // Only the innermost exception's message is checked, because wrappers such as
            // WebException carry their own text.
            while (ex.InnerException != null)
            {
                ex = ex.InnerException;
            }

            if (ex.Message != null)
            {
                // A lookup failure whose message begins "The remote name" becomes -2, regardless
                // of the code passed in.
                if (ex.Message.Contains("The remote name") || ex.Message.Contains("A socket operation was attempted"))
                {
                    code = -2;
                }
                else if (ex.Message.Contains("clocks"))
                {
                    code = -3;
                }
            }
            return code;
        }

        //*** Events ***

        private void OnIsSignedInChanged(bool newValue)
        {
            if (IsSignedInChanged != null)
            {
                IsSignedInChanged(null, new IsSignedInChangedEventArgs(newValue));
            }
        }

        private void OnForgotPasswordEmailSent(int responseCode, bool cancelled)
        {
            if (ForgotPasswordEmailSent != null)
            {
                ForgotPasswordEmailSent(null, new ForgotPasswordEmailSentEventArgs(responseCode, cancelled));
            }
        }

        private void OnAccountCreated()
        {
            if (AccountCreated != null)
            {
                AccountCreated(null, new EventArgs());
            }
        }

        #endregion

        #region My videos

        /// <summary>
        /// The flag is set before the thread starts, so IsRefreshingVideoList reads true at once.
        /// Each call starts a new thread and replaces the stored reference.
        /// </summary>
        public void StartRefreshVideoList()
        {
            _IsRefreshingVideoList = true;
            _refreshVideoListThread = new Thread(new ThreadStart(RefreshVideoList));
            _refreshVideoListThread.Start();
        }

        /// <summary>
        /// Only the most recent refresh thread can be aborted. The flag is cleared even if no
        /// thread was running.
        /// </summary>
        public void StopRefreshVideoList()
        {
            TraceOut.Info("{0}: StopRefreshVideoList", DateTime.Now.ToString("mm:ss.fff"));
            if (_refreshVideoListThread != null && _refreshVideoListThread.IsAlive)
            {
                _refreshVideoListThread.Abort();
            }
            _IsRefreshingVideoList = false;
        }

        private void RefreshVideoList()
        {
            bool failed = false;
            // totalItems starts at pageSize so that page 1 is always requested. After that it
            // follows the server's count.
            int pageSize = 25;
            int totalItems = 25;
            List<TitleListingPurchased> titles = new List<TitleListingPurchased>();

            // With TotalItems = 60, pages 1, 2 and 3 are fetched, since (3-1)*25 = 50 < 60. Page 4
            // is skipped because 75 >= 60.
            for (int page = 1; (page - 1) * pageSize < totalItems; page++)
            {
                try
                {
                    GetMyVideosResponse response = DownloadAPI.getMyVideos(page, pageSize, StreamAPIPurchaseType.any, TitleTypeFilter.any, WatchStatus.Undefined);
                    // A null Titles array makes AddRange throw, and it is handled like any other
                    // failure.
                    titles.AddRange(response.Titles);
                    totalItems = response.TotalItems;
                }
                catch (Exception ex)
                {
                    failed = true;
                    TraceOut.Error(ex);
                    break;
                }
            }

            // The callback runs on this worker thread, not on the thread that called
            // StartRefreshVideoList.
            if (MyVideosRefreshed != null && !failed)
            {
                MyVideosRefreshed(titles.ToArray());
            }
            _IsRefreshingVideoList = false;
        }

        #endregion
    }

    #region Related Service Classes

    /// <summary>
    /// Holds the card summary fields from a successful getBillingInfo response.
    /// </summary>
    public class BillingInfo
    {
        public BillingInfo(string lastFour, int typeId, string type)
        {
            CCLastFour = lastFour;
            CCTypeId = typeId;
            CCType = type;
        }

        public string CCLastFour { get; set; }
        public int CCTypeId { get; set; }
        public string CCType { get; set; }
    }

    #endregion

}
