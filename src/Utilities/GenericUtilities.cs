/*
 * Static state shared by the whole GUIMaster: theme parser, text resources, allowed menu items,
 * validator flag and current language, plus the offered cultures. InitApplication sets it up in
 * order: the saved language is read, the texts for it are loaded, then the main window, its status
 * bar and the controller are created, and the language is applied through the controller.
 * GetString and GetCulture serve the forms and managers afterwards and need InitResourceManager to
 * have run.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using calravia.GUIMaster.Managers;
using CalraVia.Core.Resources;
using CalraVia.GUI.PlantManager;
using CalraVia.GUI.Template.v2;
using CalraVia.GUIMasterCommon;
using CalraVia.GUIMasterCommon.UI;

namespace calravia.GUIMaster.Utilities
{
    internal static class GenericUtilities
    {
        internal static BTThemeParser ThemeParser;
        internal static TxtResourceManager ResourceManager;
        internal static MenuItems MenuItems;
        internal static bool IsValidatorVisible;

        /// <summary>
        /// The language of the texts, in underscore form (it_IT).
        /// </summary>
        internal static string AppLanguage;

        /// <summary>
        /// The languages offered to the user: hyphen-form code to culture.
        /// </summary>
        internal static readonly Hashtable CultureHT = new Hashtable
        {
            { "en-US", new CultureInfo("en-US") },
            { "it-IT", new CultureInfo("it-IT") },
            { "ar", new CultureInfo("ar") }
        };

        internal static void GetAppAttributes(Hashtable appAttributesHT)
        {
            // A missing key gives null, and a value that is not a string throws on the cast.
            AppAttributes.SoftwareFriendlyName = (string)appAttributesHT["SoftwareFriendlyName"];
        }

        /// <summary>
        /// Creates the main window, its status bar and the controller in the saved language.
        /// </summary>
        internal static void InitApplication(bool isValidatorVisible, MenuItems menuItems, CalraVia.SDC.SDCManager sdcModule,
            CalraVia.BTValidityManagerWpf.ValidityManager validityManagerModule, GuiMasterVisualMode visualMode, string imagePath,
            CalraVia.GUI.UPNPSearcher.UPNPSearcherManager uPNPSearcherManager, PlantManagerManager plantManagerManager,
            CalraVia.GUI.DeviceSelector.DeviceSelectorManager deviceSelectorManager)
        {
            IsValidatorVisible = isValidatorVisible;
            MenuItems = menuItems;
            // Read before InitResourceManager, which builds its file name from AppLanguage.
            AppLanguage = IniFileManager.GetLanguage();
            InitResourceManager();
            // MainForm can be built before the controller exists because its menu lambdas read
            // AppHelper.Controller only when clicked.
            AppHelper.AppMainForm = new MainForm();
            var statusBarManager = new StatusBarManager(AppHelper.AppMainForm);
            AppHelper.Controller = AppController.GetInstance(AppHelper.AppMainForm, sdcModule, validityManagerModule, statusBarManager,
                                                             visualMode, imagePath, uPNPSearcherManager, plantManagerManager, deviceSelectorManager);
            AppHelper.Controller.SetLanguage(AppLanguage, AppHelper.AppMainForm);
        }

        /// <summary>
        /// Loads the texts of AppLanguage, keeping the TextID setting of the previous manager.
        /// </summary>
        internal static void InitResourceManager()
        {
            // False on the first call, when there is no previous manager.
            var textID = ResourceManager != null && ResourceManager.TextID;
            // For example AppLanguage "it_IT" loads GUIMaster_it_IT.txt from the application
            // folder.
            ResourceManager = new TxtResourceManager(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GUIMaster_" + AppLanguage + ".txt"));
            ResourceManager.TextID = textID;
        }

        /// <summary>
        /// The instance held in CultureHT for a hyphen-form code.
        /// </summary>
        internal static CultureInfo GetCulture(string languageCode)
        {
            // A code not in the table gives null.
            return (CultureInfo)CultureHT[languageCode];
        }

        internal static string GetString(string key)
        {
            return ResourceManager.GetString(key);
        }

        internal static bool AskUserCloseApp()
        {
            // True only when the user answers Yes.
            return MessageBox.Show(GetString("mainForm.message.confirmClose"), AppAttributes.SoftwareFriendlyName.Replace('_', ' '),
                                   MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }
    }
}
