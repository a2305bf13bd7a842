namespace SettingsAndPrefs
{
	/// <summary>
	/// The account service as the store's pages see it.
	/// </summary>
	public class CinemaNowService
	{
		/// <summary>
		/// The error codes of the account service; 0 is success.
		/// </summary>
		public enum ServiceErrorCode
		{
			NoErrorCode = 0,
		}
	}
}
