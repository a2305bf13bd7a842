/*
 * Round-trips the shared Preferences instance through the registry: settings and last play
 * positions written by one call are read back by another.
 */
using SettingsAndPrefs;
using Xunit;

namespace Venue.Tests
{
    public class PreferencesTests
    {
        [Fact]
        public void PreferencesSavedAreRestoredThroughTheRegistry()
        {
            Preferences prefs = Preferences.CurrentPreferences;
            prefs.PreferredVideoSizeMode = EnumVideoSizeMode.FullScreen;
            prefs.ResumePlaybackMode = EnumResumePlaybackMode.AlwaysResume;
            prefs.LastVolumeSetting = 37;
            prefs.ShowTouchGesturesInfoWarning = false;
            prefs.PreferredBurner = "E:";
            prefs.Save();

            // Reset and the two changes after it alter only the values in memory; Restore must
            // bring back what Save wrote.
            prefs.Reset();
            prefs.LastVolumeSetting = 90;
            prefs.ShowTouchGesturesInfoWarning = true;
            prefs.Restore();

            Assert.Equal(EnumVideoSizeMode.FullScreen, prefs.PreferredVideoSizeMode);
            Assert.Equal(EnumResumePlaybackMode.AlwaysResume, prefs.ResumePlaybackMode);
            Assert.Equal(37, prefs.LastVolumeSetting);
            Assert.False(prefs.ShowTouchGesturesInfoWarning);
            Assert.Equal("E:", prefs.PreferredBurner);
        }

        [Fact]
        public void APlayPositionIsKeptUnderTheTitleIdWithoutBraces()
        {
            Preferences prefs = Preferences.CurrentPreferences;
            // Braces are stripped from the title id, so {A1B2} and A1B2 name the same entry; a
            // deleted or missing entry reads as 0.0.
            prefs.UpdateLastPlayPosition("{A1B2}", 12.5);
            Assert.Equal(12.5, prefs.GetLastPlayPosition("A1B2"));

            prefs.DeleteLastPlayPosition("A1B2");
            Assert.Equal(0.0, prefs.GetLastPlayPosition("{A1B2}"));
        }
    }
}
