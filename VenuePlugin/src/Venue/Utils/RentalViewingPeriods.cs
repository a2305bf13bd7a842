/*
 * Keeps each rental's viewing period in memory. Load fills the map from the file and Save writes
 * it back, so a change made with Add reaches the disk only through Save, and a later Load drops
 * any change that was not saved. Contains, Add and Get work only on the map.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Welrano.RCPlugin.Venue.Utils
{
    /// <summary>
    /// The viewing period in hours of each rental, by PassID, kept in RentalViewingPeriods.txt of
    /// the application data folder as lines "passId=hours".
    /// </summary>
    public class RentalViewingPeriods
    {
        private readonly Dictionary<int, int> periods = new Dictionary<int, int>();

        private static string FilePath
        {
            get { return Path.Combine(SettingsAndPrefs.Settings.ApplicationDataPath, "RentalViewingPeriods.txt"); }
        }

        public void Load()
        {
            // The map is cleared first, so after a reload it holds only what the file says. A
            // missing file leaves it empty.
            periods.Clear();
            if (!File.Exists(FilePath))
                return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] parts = line.Split('=');
                int passId, hours;
                // Lines that do not parse are skipped: "a=3", "5", and "1=2=3", which splits into
                // three parts. A repeated pass id keeps its last value, so "12=48" then "12=24"
                // gives 24.
                if (parts.Length == 2 && int.TryParse(parts[0], out passId) && int.TryParse(parts[1], out hours))
                    periods[passId] = hours;
            }
        }

        public void Save()
        {
            // This creates the folder, so the first Save works even before the folder exists.
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            List<string> lines = new List<string>();
            foreach (KeyValuePair<int, int> period in periods)
                lines.Add(period.Key.ToString(CultureInfo.InvariantCulture) + "=" + period.Value.ToString(CultureInfo.InvariantCulture));
            File.WriteAllLines(FilePath, lines.ToArray());
        }

        public bool Contains(int passId)
        {
            return periods.ContainsKey(passId);
        }

        public void Add(int passId, int viewingPeriod)
        {
            periods[passId] = viewingPeriod;
        }

        public int Get(int passId)
        {
            // This throws KeyNotFoundException for a pass that was never added or loaded, so
            // callers check Contains first.
            return periods[passId];
        }
    }
}
