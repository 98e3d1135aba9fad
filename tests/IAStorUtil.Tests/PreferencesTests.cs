/*
 * Exercises the two preference stores: the system-wide SystemPreferences, kept in an XML file in
 * the working folder, and the per-user TrayIconSettings, placed under XDG_CONFIG_HOME. Each test
 * removes or redirects the files it touches and puts them back in finally blocks.
 * SystemPreferencesBuilder caches what it read in a static field, so the round-trip test clears
 * that field by reflection before reading again. The EmailNotificationSettings test pins the rule
 * that IntegrityCheck applies to the notification levels.
 */
using System;
using System.IO;
using System.Reflection;
using IAStorUtil.Preferences;
using Xunit;

namespace IAStorUtil.Tests
{
    /// <summary>
    /// Sharing this collection with SnapshotTests stops xUnit from running the two classes in
    /// parallel, because both write files in the working folder.
    /// </summary>
    [Collection("Working folder files")]
    public class PreferencesTests
    {
        // Under Mono the common program files folder is empty text, so the preferences are this
        // file in the working folder.
        private const string SystemPreferencesPath = "SystemPreferences.xml";

        [Fact]
        public void SystemPreferencesStartAsDefaultsAndKeepWhatWasWritten()
        {
            // Deleting the file first makes Create start from defaults rather than from a file
            // left by an earlier run.
            File.Delete(SystemPreferencesPath);
            try
            {
                SystemPreferences preferences = SystemPreferencesBuilder.Create();
                Assert.False(preferences.EmailSettings.EnableEmail);
                Assert.Equal(25, preferences.EmailSettings.Port);
                // Create writes the default file when none exists.
                Assert.True(File.Exists(SystemPreferencesPath));

                SystemPreferences written = new SystemPreferences();
                written.EmailSettings.EnableEmail = true;
                written.EmailSettings.SmtpHost = "localhost";
                written.EmailSettings.Port = 2525;
                // Write reports success by returning true.
                Assert.True(SystemPreferencesBuilder.Write(written));

                // Forget the cached copy, as a new process would, so that Create reads the file.
                typeof(SystemPreferencesBuilder).GetField("_preferences", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                // ShowError comes back true although the written settings never set it, which
                // matches the IntegrityCheck rule that turning email on with no level chosen
                // switches errors on.
                EmailNotificationSettings read = SystemPreferencesBuilder.Create().EmailSettings;
                Assert.Equal("localhost", read.SmtpHost);
                Assert.Equal(2525, read.Port);
                Assert.True(read.ShowError);
            }
            finally
            {
                File.Delete(SystemPreferencesPath);
            }
        }

        [Fact]
        public void IntegrityCheckKeepsALevelWhileEmailIsOnAndClearsThemWhenOff()
        {
            EmailNotificationSettings settings = new EmailNotificationSettings { EnableEmail = true };
            // With email on and no level chosen, IntegrityCheck turns ShowError on.
            settings.IntegrityCheck();
            Assert.True(settings.ShowError);

            settings = new EmailNotificationSettings { EnableEmail = true, ShowWarning = true };
            // A level that is already chosen is kept, and ShowError is not added.
            settings.IntegrityCheck();
            Assert.False(settings.ShowError);

            settings = new EmailNotificationSettings { ShowError = true, ShowWarning = true, ShowInfo = true };
            // With email off, every level is cleared.
            settings.IntegrityCheck();
            Assert.False(settings.ShowError || settings.ShowWarning || settings.ShowInfo);
        }

        [Fact]
        public void TrayIconSettingsReadBackWhatWasWrittenElseDefaults()
        {
            string folder = Path.Combine(Path.GetTempPath(), "IAStorUtilTests-" + Guid.NewGuid().ToString("N"));
            // The old value is kept so that finally can restore it, including null when the
            // variable was unset.
            string configHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            // The folder does not exist yet, so Create finds no settings file.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            try
            {
                TrayIconSettings settings = TrayIconSettings.Create();
                // Without a file, every flag defaults to true.
                Assert.True(settings.ShowError && settings.ShowWarning && settings.ShowInfo && settings.ShowIcon);

                new TrayIconSettings { ShowWarning = true }.Write();
                settings = TrayIconSettings.Create();
                Assert.True(settings.ShowWarning);
                // A written file is read as it stands: flags left false stay false rather than
                // reverting to their defaults.
                Assert.False(settings.ShowError || settings.ShowInfo || settings.ShowIcon);

                // The settings live at IAStor/IAStorUtil/NaiSettings.xml under the config folder.
                // Truncated XML there makes Create fall back to defaults, which shows in ShowIcon
                // being true again.
                File.WriteAllText(Path.Combine(folder, "IAStor", "IAStorUtil", "NaiSettings.xml"), "<TrayIconSettings>");
                Assert.True(TrayIconSettings.Create().ShowIcon);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
                // The recursive delete also removes the settings subfolders that Write created.
                Directory.Delete(folder, true);
            }
        }
    }
}
