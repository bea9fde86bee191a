/*
 * Changes the interface language through the combo box at the end of the main menu, as a user
 * would. The tests check that texts and the status bar are translated, that the host receives the
 * code in underscore form (it_IT for the combo's it-IT), that both ini files store it, that a
 * refusal from the host keeps everything, that Arabic turns the form right to left, and that a
 * later start reads the saved choice. TextIDTests starts with textID set, so each text shows its
 * resource key.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using calravia.GUIMaster.Utilities;
using CalraVia.GUIMasterCommon;
using Xunit;

namespace Tests
{
    public class LanguageTests : GUIMasterTest
    {
        /// <summary>
        /// Returned by the confirmation handler; a test sets it false before choosing a language,
        /// so that the host refuses.
        /// </summary>
        private bool _isChangeConfirmed = true;

        public LanguageTests()
        {
            Start(GuiMasterVisualMode.ONLY_PLANT);
            GuiMaster.ConfirmLanguageChangedRequested += param => _isChangeConfirmed;
            GuiMaster.GUILanguageChanged += (sender, languageCode) =>
            {
                Events.Add("GUILanguageChanged " + languageCode);
                return true;
            };
        }

        private ToolStripComboBox LanguageCombo
        {
            // Relies on the language combo box being the last item of the main menu strip.
            get { return (ToolStripComboBox)Form.MainMenuStrip.Items[Form.MainMenuStrip.Items.Count - 1]; }
        }

        private static string[] IniLines(string iniFile)
        {
            return File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, iniFile));
        }

        [Fact]
        public void ChoosingItalianChangesTheTextsTellsTheHostAndSavesIt()
        {
            // The saved status is set first, so the status text can then be checked in Italian.
            GuiMaster.SetProjectStatus(ProjectStatus.APP_SAVED);

            // Setting SelectedItem raises the same change as a user's pick; CultureHT is keyed by
            // culture name.
            LanguageCombo.SelectedItem = GenericUtilities.CultureHT["it-IT"];

            Assert.Equal("Nuovo progetto", MenuItem("newProject").Text);
            Assert.Equal("Salvato", Form.StatusStrip.Items[0].Text);
            Assert.Equal(new[] { "GUILanguageChanged it_IT" }, Events);
            Assert.Contains("Language=it_IT", IniLines("gui.ini"));
            Assert.Contains("Language=it_IT", IniLines("appconfig.ini"));
        }

        [Fact]
        public void ARefusedChangeKeepsTheLanguage()
        {
            _isChangeConfirmed = false;

            LanguageCombo.SelectedItem = GenericUtilities.CultureHT["it-IT"];

            Assert.Equal("New project", MenuItem("newProject").Text);
            Assert.Equal("en-US", ((CultureInfo)LanguageCombo.SelectedItem).Name);
            Assert.Empty(Events);
            // appconfig.ini is deleted before the test, yet it must end up holding en_US rather
            // than the refused it_IT.
            Assert.Contains("Language=en_US", IniLines("appconfig.ini"));
        }

        [Fact]
        public void ArabicIsRightToLeftAndTheOthersAreNot()
        {
            LanguageCombo.SelectedItem = GenericUtilities.CultureHT["ar"];
            Assert.Equal(RightToLeft.Yes, Form.RightToLeft);
            Assert.True(Form.RightToLeftLayout);

            LanguageCombo.SelectedItem = GenericUtilities.CultureHT["en-US"];
            Assert.Equal(RightToLeft.No, Form.RightToLeft);
        }

        [Fact]
        public void TheNextStartUsesTheSavedLanguage()
        {
            LanguageCombo.SelectedItem = GenericUtilities.CultureHT["it-IT"];
            // Closes the first instance in the middle of the test; the ini files it wrote remain,
            // because the deletion ran only once, in the constructor.
            Dispose();

            Start(GuiMasterVisualMode.ONLY_PLANT);

            Assert.Equal("Nuovo progetto", MenuItem("newProject").Text);
        }
    }

    public class TextIDTests : GUIMasterTest
    {
        [Fact]
        public void TextIDShowsTheKeys()
        {
            // With textID true, each text equals its resource key, which is the same name MenuItem
            // looks up.
            Start(GuiMasterVisualMode.ONLY_PLANT, CalraVia.GUIMasterCommon.UI.MenuItems.ALL, true);

            Assert.Equal("mainForm.menu.newProject", MenuItem("newProject").Text);
        }
    }
}
