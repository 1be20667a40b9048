/*
 * Checks that choices made in the Settings tab and AutoScanForm are written to Settings.Default.
 * They must survive Reload and a new MainForm, and restoring defaults must reset both controls and
 * settings. Also checks the rule that turning off every diagnosis turns corrupted-font checking
 * back on, and that an AutoScan frequency of never turns AutoScan off.
 */
using System;
using System.Windows.Forms;
using FontDoctor.Properties;
using Xunit;

namespace FontDoctor.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SettingsChangedInTheWindowAreSavedAndResetToDefaults()
        {
            MainForm form = Ui.NewMainForm();
            Ui.ShowTab(form, MainButtonType.Settings);
            // These changes go through the controls, so the form's handlers must write them to the
            // settings.
            Ui.Get<RadioButton>(form, "findDuplicateFonts_NO").PerformClick();
            Ui.Get<CheckBox>(form, "showReportCheckbox").Checked = false;
            // Changed in place, as the AutoScan settings do.
            Settings.Default.fontFolderPaths.Add("/fonts/one");
            Ui.Close(form);

            // Reload reads the saved values back, so the asserts show that closing the form saved
            // every change, including the list changed in place.
            Settings.Default.Reload();
            Assert.False(Settings.Default.findDuplicateFonts);
            Assert.False(Settings.Default.showReports);
            Assert.True(Settings.Default.fontFolderPaths.Contains("/fonts/one"));

            // A new form must show the saved choice in its controls.
            form = new MainForm();
            form.Show();
            Ui.ShowTab(form, MainButtonType.Settings);
            Assert.True(Ui.Get<RadioButton>(form, "findDuplicateFonts_NO").Checked);
            // Restoring defaults resets both the controls and the stored settings.
            Ui.Get<Button>(form, "restoreDefaultsButton").PerformClick();
            Assert.True(Ui.Get<RadioButton>(form, "findDuplicateFonts_YES").Checked);
            Assert.True(Ui.Get<CheckBox>(form, "showReportCheckbox").Checked);
            Assert.True(Settings.Default.findDuplicateFonts);
            Assert.True(Settings.Default.showReports);
            Ui.Close(form);
        }

        [Fact]
        public void TurningEveryDiagnosisOffTurnsCorruptedFontsBackOn()
        {
            MainForm form = Ui.NewMainForm();
            Ui.ShowTab(form, MainButtonType.Settings);
            Ui.Get<RadioButton>(form, "diagnoseCorruptedFontsSwitch_NO").PerformClick();
            Ui.Get<RadioButton>(form, "findDuplicateFonts_NO").PerformClick();
            // The third diagnosis turned off leaves none on. The warning shown is answered OK and
            // its text captured, and corrupted-font checking is switched back on.
            string warning = Ui.AnswerMessageBox(DialogResult.OK, () => Ui.Get<RadioButton>(form, "findOrpanedFonts_NO").PerformClick());

            Assert.Contains("Settings", warning);
            Assert.True(Settings.Default.diagnoseFileStructure);
            Assert.True(Ui.Get<RadioButton>(form, "diagnoseCorruptedFontsSwitch_YES").Checked);
            Ui.Close(form);
        }

        [Fact]
        public void AutoScanSettingsFormSetsTheAutoScanAndTurnsItOffWhenNothingWouldStartIt()
        {
            MainForm form = Ui.NewMainForm();
            AutoScanForm autoScanForm = new AutoScanForm();
            autoScanForm.parentForm = form;
            autoScanForm.Show();
            Ui.Get<RadioButton>(autoScanForm, "autoScanSwitchOn").Checked = true;
            Ui.Get<RadioButton>(autoScanForm, "autoScanFreqWeeklyButton").Checked = true;
            Ui.Get<CheckBox>(autoScanForm, "autoScanQuitCheckbox").Checked = true;
            // The choices are stored when the window closes; the pump lets the main form's link
            // text update.
            autoScanForm.Close();
            Ui.Pump(200);

            Assert.True(Settings.Default.autoScanEnabled);
            Assert.True(Settings.Default.autoScanQuitWhenDone);
            Assert.Equal("kWeekly", Settings.Default.autoScanFrequency);
            // Enabling AutoScan gives lastScanDate a value.
            Assert.NotEqual("", Settings.Default.lastScanDate);
            Assert.Equal("AutoScan: On (Weekly)", Ui.Get<LinkLabel>(form, "autoScanLinkButton").Text);

            // Opening the window leaves the date the next AutoScan counts from as it was.
            Settings.Default.lastScanDate = "1/1/2020 12:00:00 AM";
            autoScanForm = new AutoScanForm();
            autoScanForm.parentForm = form;
            autoScanForm.Show();
            Assert.True(Ui.Get<RadioButton>(autoScanForm, "autoScanFreqWeeklyButton").Checked);
            // Opening the window must not overwrite the stored date.
            Assert.Equal("1/1/2020 12:00:00 AM", Settings.Default.lastScanDate);
            // Choosing never turns AutoScan off, even with the switch still set on from before.
            Ui.Get<RadioButton>(autoScanForm, "autoScanFreqNeverButton").Checked = true;
            autoScanForm.Close();
            Ui.Pump(200);

            Assert.False(Settings.Default.autoScanEnabled);
            Assert.Equal("AutoScan: Off", Ui.Get<LinkLabel>(form, "autoScanLinkButton").Text);
            Ui.Close(form);
        }
    }
}
