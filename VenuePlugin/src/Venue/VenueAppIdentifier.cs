using System.Security.Permissions;
using System.Runtime.InteropServices;


namespace Welrano.RCPlugin.Venue
{
   /// <summary>
   /// COM clients can call WelranoAppID, and every caller in the chain must have full trust.
   /// </summary>
   [ComVisible(true)]
   [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
   public class VenueAppIdentifier
    {
        public string WelranoAppID()
        {
            return "Valletra CinemaNow";
        }
    }
}
