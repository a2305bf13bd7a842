/*
 * Checks that ThumbnailCleaner deletes cached box art older than a week from the Thumbnail folder
 * under the application data path it reads from the registry.
 */
using System;
using System.IO;
using Microsoft.Win32;
using SettingsAndPrefs;
using ValletraCentralFx.Utils;
using Xunit;

namespace Venue.Tests
{
    public class ThumbnailCleanerTests
    {
        [Fact]
        public void BoxArtCachedMoreThanAWeekAgoIsDeleted()
        {
            string dataPath = Path.Combine(Path.GetTempPath(), "VenueTests" + Guid.NewGuid().ToString("N"));
            string folder = Path.Combine(dataPath, "Thumbnail");
            Directory.CreateDirectory(folder);
            string old = Path.Combine(folder, "1.jpg"), recent = Path.Combine(folder, "2.jpg"), other = Path.Combine(folder, "notes.txt");
            foreach (string file in new[] { old, recent, other })
                File.WriteAllText(file, "");
            // 8 and 6 days fall on either side of the seven-day limit; notes.txt is 30 days old
            // yet must survive, so age alone does not pick which files are deleted.
            File.SetLastWriteTime(old, DateTime.Now.AddDays(-8));
            File.SetLastWriteTime(recent, DateTime.Now.AddDays(-6));
            File.SetLastWriteTime(other, DateTime.Now.AddDays(-30));

            // Pointing ApplicationDataPath at a fresh temp folder makes the cleaner work there and
            // not in the real cache.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistrySettings.KeyPath))
                key.SetValue("ApplicationDataPath", dataPath);
            try
            {
                new ThumbnailCleaner().Clean();

                Assert.False(File.Exists(old));
                Assert.True(File.Exists(recent));
                Assert.True(File.Exists(other));
            }
            finally
            {
                // The registry value is removed and the folder deleted even when an assert fails.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistrySettings.KeyPath))
                    key.DeleteValue("ApplicationDataPath");
                Directory.Delete(dataPath, true);
            }
        }
    }
}
