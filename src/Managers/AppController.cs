/*
 * Acts as the single hub between the main window and the application modules: menu and toolbar
 * actions call its methods, which raise matching events for subscribers, mostly with a null
 * argument and sometimes with a file name, a flag or a list. It is built once through GetInstance,
 * and the constructor lays out the main panel according to the visual mode. Three flags track what
 * the window shows: the placeholder panel, the SDC view and whether monitoring is running. Those
 * flags drive command enabling and validator visibility on the main form. It also forwards status,
 * progress and validity updates to the status bar manager, and it handles confirmation on exit and
 * language switching.
 */
using System;
using System.Windows.Controls;
using System.Windows.Forms;
using CalraVia.Core;
using CalraVia.Core.Exceptions;
using CalraVia.Core.ParametersManagement;
using CalraVia.GUI.PlantManager;
using CalraVia.GUI.PlantManager.GUI;
using calravia.GUIMaster.Utilities;
using System.Collections.Generic;
using CalraVia.GUI.CommonComponents;
using CalraVia.GUI.CommonComponents.ParamSelection;
using System.Threading;
using CalraVia.GUIMasterCommon;
using MessageBox = System.Windows.Forms.MessageBox;
using UserControl = System.Windows.Controls.UserControl;
using Control = System.Windows.Forms.Control;

namespace calravia.GUIMaster.Managers
{
    /// <summary>
    /// This class manages the requests coming from the UI elements of the GUIMasterApp
    /// and forwards them to the interested parties through events.
    /// </summary>
    internal class AppController
    {
        // Delegati dell'AppController
        internal delegate void GUIRequestDeviceInfoEventHandler(object sender, int endPoint, bool doNotAskForMode);

        /// <summary>
        /// The only event raised without a null check. UserConfirmLanguageChange returns the
        /// handler's result directly.
        /// </summary>
        internal event GUIAskUserEventHandler ConfirmLanguageChangedRequested;
        internal event GUIClosedEventHandler MainFormClosed;
        internal event GUILanguageChangedEventHandler LanguageChanged;

        internal event GUICommandEventHandler InitialMenuMatricialRequested;
        internal event GUICommandEventHandler NewProjectRequested;
        internal event GUICommandEventHandler SaveProjectRequested;
        internal event GUICommandEventHandler OpenProjectRequested;
        internal event GUICommandEventHandler AppInfoRequested;
        internal event GUICommandEventHandler UploadRequested;
        internal event GUICommandEventHandler DownloadRequested;
        internal event GUICommandEventHandler UpdateFirmwareRequested;
        internal event GUICommandEventHandler DeviceInfoRequested;
        internal event GUICommandEventHandler ImportRequested;
        internal event GUICommandEventHandler PrintToFileRequested;
        internal event GUICommandEventHandler BeginMonitoringRequested;
        internal event GUICommandEventHandler StopMonitoringRequested;
        internal event GUICommandEventHandler ChangeDeviceRequested;
        internal event GUICommandEventHandler CSVExportRequested;
        internal event GUICommandEventHandler TestSelectionAndExecutionRequested;

        /// <summary>
        /// Raised with the whole node list after the user confirms the ModBus node selection
        /// dialog.
        /// </summary>
        internal event GUIModBasNodesVisibilityEventHandler ModBusNodesVisibilityChanged;

        internal event GUICommandEventHandler ActivateLoggingRequested;
        #region event PM

        internal event GUICommandEventHandler NewPlantRequested;
        internal event GUICommandEventHandler OpenPlantRequested;
        internal event GUICommandEventHandler SavePlantRequested;

        internal event GUICommandEventHandler ConfigureDeviceRequested;

        internal event GUICommandEventHandler AddDeviceRequested;
        internal event GUICommandEventHandler RemoveDeviceRequested;
        internal event GUICommandEventHandler ExportDeviceRequested;
        /// <summary>
        /// Raised in ExportDevice right after ExportDeviceRequested, with the same two flags.
        /// Handlers can also report a cancel through the out parameter.
        /// </summary>
        internal event GUICommandEventWithCancelHandler ExportDeviceRequestedWithCancel;
        internal event GUICommandEventHandler ImportDeviceRequested;

        internal event GUICommandEventHandler CheckVersionRequested;
        #endregion


        private readonly MainForm _mainForm;
        private CalraVia.SDC.SDCManager _sdcModule;
        private readonly CalraVia.BTValidityManagerWpf.ValidityManager _validityManagerModule;
        private readonly StatusBarManager _statusbarManager;
        private readonly CalraVia.GUI.UPNPSearcher.UPNPSearcherManager _UPNPSearcherManagerModule;
        private readonly PlantManagerManager _plantManagerManager;
        private readonly CalraVia.GUI.DeviceSelector.DeviceSelectorManager _deviceSelectorManager;
        private readonly NothingPanel _nothingPanel;

        /// <summary>
        /// Node list for the ModBus selection dialog. It can be set from outside through
        /// SetModBusNodeList and is replaced when that dialog is confirmed.
        /// </summary>
        private List<GenericTreeItem> _modBusNodes = new List<GenericTreeItem>();

        /// <summary>
        /// Guards only the reset in ReleaseInstance.
        /// </summary>
        private static readonly object _lockObj = new object();

        private readonly string _imagePath;
        private readonly GuiMasterVisualMode _visualMode;
        /// <summary>
        /// True while the placeholder panel fills the main panel. It hides the validator and is
        /// passed to the main form's command status.
        /// </summary>
        private bool _nothingPanelVisible;
        private bool _sdcVisible;
        /// <summary>
        /// Set by BeginMonitoring and cleared by StopMonitoring, but only when a handler is
        /// subscribed. It is passed to the main form so the command state matches the monitoring
        /// state.
        /// </summary>
        private bool _monitoringStarted;
        private ProjectStatus _projectStatus;
        private static AppController _instance;

        /// <summary>
        /// Static flag that stays true only while ImportDevice runs its handlers, so code reached
        /// from them can tell a device import is in progress.
        /// </summary>
        internal static bool IsOpeningProject = false;

        private AppController(MainForm mainForm,
            CalraVia.SDC.SDCManager sdcModule,
            CalraVia.BTValidityManagerWpf.ValidityManager validityManagerModule,
            StatusBarManager statusbarManager,
            GuiMasterVisualMode visualMode,
            string imagePath,
            CalraVia.GUI.UPNPSearcher.UPNPSearcherManager uPNPSearcherManager,
            PlantManagerManager plantManagerManager,
            CalraVia.GUI.DeviceSelector.DeviceSelectorManager deviceSelectorManager)
        {
            _imagePath = imagePath;
            _visualMode = visualMode;
            _mainForm = mainForm;
            _sdcModule = sdcModule;
            _validityManagerModule = validityManagerModule;
            _UPNPSearcherManagerModule = uPNPSearcherManager;
            _deviceSelectorManager = deviceSelectorManager;
            // When no plant manager is supplied the field stays null, and PMSelectAll checks for
            // that. The ONLY_PLANT layout in BuildGUI still needs it.
            if (plantManagerManager != null)
            {
                _plantManagerManager = plantManagerManager;
            }
            _statusbarManager = statusbarManager;
            // The placeholder panel is always created and themed here, even in modes that never
            // show it.
            _nothingPanel = new NothingPanel();
            GenericUtilities.ThemeParser.ApplyTheme(_nothingPanel);
            _nothingPanel.Dock = DockStyle.Fill;
            // An image is set only when a path is given; otherwise the panel keeps its default
            // look.
            if (!string.IsNullOrEmpty(_imagePath))
            {
                _nothingPanel.SetImage(_imagePath);
            }

            // Runs last because it reads every field assigned above.
            BuildGUI();
        }


        internal static AppController GetInstance(MainForm mainForm,
            CalraVia.SDC.SDCManager sdcModule,
            CalraVia.BTValidityManagerWpf.ValidityManager validityManagerModule,
            StatusBarManager statusbarManager,
            GuiMasterVisualMode visualMode,
            string imagePath,
            CalraVia.GUI.UPNPSearcher.UPNPSearcherManager uPNPSearcherManager,
            PlantManagerManager plantManagerManager,
            CalraVia.GUI.DeviceSelector.DeviceSelectorManager deviceSelectorManager)
        {
            // The first call builds the instance and later calls return it unchanged, so their
            // arguments are ignored until ReleaseInstance clears the field.
            return _instance ??
                   (_instance = new AppController(mainForm, sdcModule, validityManagerModule, statusbarManager,
                                                  visualMode, imagePath, uPNPSearcherManager, plantManagerManager, deviceSelectorManager));
        }

        /// <summary>
        /// Clears the stored instance, so the next GetInstance call builds a new controller with
        /// new arguments.
        /// </summary>
        internal static void ReleaseInstance()
        {
            lock (_lockObj)
            {
                _instance = null;
            }
        }

        internal void ShowModBasNodes()
        {
            // Builds a modal tree selector with the current language, theme and UI culture so it
            // matches the rest of the window.
            var tempTreeForm =
                new TreeParamSelector(GenericUtilities.AppLanguage,
                                      GenericUtilities.ResourceManager.TextID)
                    {
                        Theme = GenericUtilities.ThemeParser,
                        UICulture = Thread.CurrentThread.CurrentUICulture
                    };

            tempTreeForm.SetData(_modBusNodes);

            tempTreeForm.ShowDialog();

            // Cancel keeps the current node list and raises no event. Any other result takes the
            // edited list from the dialog.
            if (tempTreeForm.DialogResult == DialogResult.Cancel)
            {
                tempTreeForm.Dispose();
                return;
            }

            _modBusNodes = tempTreeForm.GetData();
            tempTreeForm.Dispose();

            // EVENT MODBASNODESVISIBILITYCHANGED
            if (ModBusNodesVisibilityChanged != null)
            {
                ModBusNodesVisibilityChanged(this, _modBusNodes);
            }
        }

        internal void CallInitialMenuMatricial()
        {
            if (InitialMenuMatricialRequested != null)
            {
                InitialMenuMatricialRequested(this, null);
            }
        }

        internal void NewProject()
        {
            if (NewProjectRequested != null)
            {
                NewProjectRequested(this, null);
            }
        }

        /// <summary>
        /// The save-as flag is passed to subscribers as the event argument.
        /// </summary>
        internal void SaveProject(bool isSaveAs)
        {
            if (SaveProjectRequested != null)
            {
                SaveProjectRequested(this, isSaveAs);
            }
        }

        internal void OpenProject()
        {
            if (OpenProjectRequested != null)
            {
                OpenProjectRequested(this, null);
            }
        }

        internal void ShowAppInfo()
        {
            if (AppInfoRequested != null)
            {
                AppInfoRequested(this, null);
            }
        }

        internal void DoUpload()
        {
            if (UploadRequested != null)
            {
                UploadRequested(this, null);
            }
        }

        internal void DoDownload()
        {
            if (DownloadRequested != null)
            {
                DownloadRequested(this, null);
            }
        }

        internal void DoUpdateFirmware()
        {
            if (UpdateFirmwareRequested != null)
            {
                UpdateFirmwareRequested(this, null);
            }
        }

        internal void DoRequestDeviceInfo()
        {
            if (DeviceInfoRequested != null)
            {
                DeviceInfoRequested(this, null);
            }
        }

        internal void DoTestSelectionAndExecution()
        {
            if (TestSelectionAndExecutionRequested != null)
            {
                TestSelectionAndExecutionRequested(this, null);
            }
        }

        internal void DoCSVExport()
        {
            if (CSVExportRequested != null)
            {
                CSVExportRequested(this, null);
            }
        }

        /// <summary>
        /// The requested logging state is passed as the event argument.
        /// </summary>
        internal void DoActivateLogs(bool active)
        {
            if (ActivateLoggingRequested != null)
            {
                ActivateLoggingRequested(this, active);
            }
        }

        /// <summary>
        /// Asks for an MHZ file, then asks the user to confirm, and only then raises
        /// ImportRequested with the chosen path. Cancelling either dialog returns without raising
        /// the event.
        /// </summary>
        internal void Import()
        {
            var mhzFileFilter = GenericUtilities.ResourceManager.GetString("mhzFileFilter");
            // When the resource lookup returns a text containing NOSTRING, the localized filter is
            // missing and the built-in MHZ filter is used instead.
            if (mhzFileFilter.Contains("NOSTRING"))
            {
                mhzFileFilter = "*.MHZ|*.MHZ";
            }

            var ofd = new OpenFileDialog { Filter = mhzFileFilter };

            if (ofd.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            var fileName = ofd.FileName;

            var caption =
                GenericUtilities.ResourceManager.GetString("confirmDataImportCaption");
            var confirmDataImport =
                GenericUtilities.ResourceManager.GetString("confirmDataImportText");
            if (MessageBox.Show(confirmDataImport, caption, MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Warning) != DialogResult.OK)
            {
                return;
            }

            if (ImportRequested != null)
            {
                ImportRequested(this, fileName);
            }
        }

        internal void PrintToFile()
        {
            if (PrintToFileRequested != null)
            {
                PrintToFileRequested(this, null);
            }
        }

        /// <summary>
        /// The monitoring flag and the command refresh happen only when a subscriber exists, and
        /// only after it has handled the request.
        /// </summary>
        internal void BeginMonitoring()
        {
            if (BeginMonitoringRequested != null)
            {
                BeginMonitoringRequested(this, null);

                // Disattivare il comando SDC monitoring nel menu GUI Master, perché non significa niente ai fini del monitoraggio del plant
                _monitoringStarted = true;
                SetCommandStatus();
            }
        }

        /// <summary>
        /// Reverses BeginMonitoring under the same condition: with no subscriber the flag keeps its
        /// previous value.
        /// </summary>
        internal void StopMonitoring()
        {
            if (StopMonitoringRequested != null)
            {
                StopMonitoringRequested(this, null);

                // Attiva il comando SDC monitoring nel menu GUI Master
                _monitoringStarted = false;
                SetCommandStatus();
            }
        }

        internal void ChangeDevice()
        {
            if (ChangeDeviceRequested != null)
            {
                ChangeDeviceRequested(this, null);
            }
        }

        #region Evento PlantManager

        public void NewPlant()
        {
            if (NewPlantRequested != null)
            {
                NewPlantRequested(this, null);
            }
        }

        public void OpenPlant()
        {
            if (OpenPlantRequested != null)
            {
                OpenPlantRequested(this, null);
            }
        }

        public void SavePlant(bool isSaveAs)
        {
            if (SavePlantRequested != null)
            {
                SavePlantRequested(this, isSaveAs);
            }
        }

        /// <summary>
        /// Goes straight to the plant manager instead of raising an event, and does nothing when no
        /// plant manager was supplied.
        /// </summary>
        public void PMSelectAll(bool select)
        {
            if (_plantManagerManager != null)
                _plantManagerManager.SelectAll(select);
        }

        public void AddDevice()
        {
            if (AddDeviceRequested != null)
            {
                AddDeviceRequested(this, null);
            }
        }

        public void RemoveDevices()
        {
            if (RemoveDeviceRequested != null)
            {
                RemoveDeviceRequested(this, null);
            }
        }

        /// <summary>
        /// Raises both export events in turn. Each gets a new list holding the confirm flag first
        /// and the save-as flag second.
        /// </summary>
        public void ExportDevice(bool isConfirm, bool isSaveAs)
        {
            if (ExportDeviceRequested != null)
            {
                ExportDeviceRequested(this, new List<bool> { isConfirm, isSaveAs });
            }

            bool isCancelAsked;
            if (ExportDeviceRequestedWithCancel != null) {
                ExportDeviceRequestedWithCancel(this, new List<bool> { isConfirm, isSaveAs }, out isCancelAsked);
            }
            
        }

        /// <summary>
        /// The static flag brackets the handler calls, so it reads true only while those handlers
        /// are running.
        /// </summary>
        public void ImportDevice()
        {
            IsOpeningProject = true;
            if (ImportDeviceRequested != null)
            {
                ImportDeviceRequested(this, null);
            }
            IsOpeningProject = false;

        }

        public void ConfigureDevice()
        {
            DoConfigureDevice();
        }

        public void CheckVersion()
        {
            if (CheckVersionRequested != null)
            {
                CheckVersionRequested(this, null);
            }
        }

        private void DoConfigureDevice()
        {
            if (ConfigureDeviceRequested != null) {
                ConfigureDeviceRequested(this, null);
            }
        }
        #endregion

        /// <summary>
        /// Swaps the SDC module and, when the new one is not null, puts its view in the main panel.
        /// Layout is suspended around the change. Application exceptions pass through as they are;
        /// any other failure becomes an application exception with a localized message.
        /// </summary>
        internal void SetSdcModule(CalraVia.SDC.SDCManager sdcModule)
        {
            try {
                _mainForm.SuspendLayout();

                _sdcModule = sdcModule;

                if (_sdcModule != null)
                {
                    _mainForm.AddWpfControlToMainPanel(_sdcModule.Sdc);
                }

                _mainForm.ResumeLayout(); 
			} catch (Exception ex) {
                if (ex is BTException) {
                    throw ex;
                } else {
                    throw new BTException(GenericUtilities.ResourceManager.GetString("err.UnableSetSdcModule"));
                }
            }
        }

        internal void SetModBusNodeList(List<GenericTreeItem> modBusNodes)
        {
            _modBusNodes = modBusNodes;
        }

        /// <summary>
        /// Stores the status for AskProjectStatus and IsProjectModified and sends it to the status
        /// bar with no file name.
        /// </summary>
        internal void SetProjectStatus(ProjectStatus projectStatus)
        {
            _projectStatus = projectStatus;
            _statusbarManager.UpdateStatusBar(projectStatus, null);
        }

        internal ProjectStatus AskProjectStatus()
        {
            return _projectStatus;
        }

        internal void SetProjectValidity(bool isProjectValid)
        {
            _statusbarManager.UpdateValidityIcon(isProjectValid);
        }

        /// <summary>
        /// Sends the file name to the status bar with a zero status, the reverse pairing of
        /// SetProjectStatus.
        /// </summary>
        internal void SetFileName(string fileName)
        {
            _statusbarManager.UpdateStatusBar(0, fileName);
        }

        internal void EnableDownlaod(bool enable)
        {
            if (_mainForm != null)
            {
                _mainForm.EnableDownlaod(enable);
            }
        }

        internal void StartRotatingBar()
        {
            _statusbarManager.StartRotatingBar();
        }

        internal void StopRotatingBar()
        {
            _statusbarManager.StopRotatingBar();
        }

        /// <summary>
        /// The maximum given here sets the range that the values passed to ReportProgress are
        /// measured against.
        /// </summary>
        internal void StartProgressWait(int prgMaxValue)
        {
            _statusbarManager.StartProgressWait(prgMaxValue);
        }

        internal void StopProgressWait()
        {
            _statusbarManager.StopProgressWait();
        }

        internal void ReportProgress(int prgValue)
        {
            _statusbarManager.ReportProgress(prgValue);
        }

        /// <summary>
        /// Returns false when the user declines closing or cancels the save prompt. Otherwise it
        /// raises MainFormClosed with the save choice and returns true, so saving is left to the
        /// subscribers.
        /// </summary>
        internal bool Exit(bool doAskSaving)
        {
            if (!GenericUtilities.AskUserCloseApp())
            {
                return false;
            }

            var isSaveRequested = false;

            // The save prompt appears only after the user has confirmed closing and the project
            // carries the APP_MODIFIED flag. Cancel aborts the exit; Yes and No both go on to
            // close, and only Yes sets isSaveRequested.
            if (doAskSaving && IsProjectModified())
            {
                var result = MessageBox.Show(GenericUtilities.GetString("mainForm.message.confirmSave"),
                                             AppAttributes.SoftwareFriendlyName.Replace('_', ' '),
                                             MessageBoxButtons.YesNoCancel,
                                             MessageBoxIcon.Warning);

                switch (result)
                {
                    case DialogResult.Cancel:
                        return false;
                    case DialogResult.Yes:
                        isSaveRequested = true;
                        break;
                }
            }

            // EVENT MAINFORMCLOSED
            if (MainFormClosed != null)
            {
                MainFormClosed(this, isSaveRequested);
            }

            return true;
        }

        /// <summary>
        /// Returns the subscriber's answer about whether the language change may go ahead.
        /// </summary>
        internal bool UserConfirmLanguageChange(string language)
        {
            return ConfirmLanguageChangedRequested(language);
        }

        /// <summary>
        /// Switches the whole UI to a new language and returns whether subscribers reloaded it
        /// correctly. The code is normalized two ways: for "en-US", the resources and the ini file
        /// get "en_US" and the culture lookup gets "en-US".
        /// </summary>
        internal bool SetLanguage(string languageCode, Form form)
        {
            var areThemesAndLanguageCorrectlyLoaded = true;

            GenericUtilities.AppLanguage = languageCode.Replace('-', '_');
            GenericUtilities.InitResourceManager();

            _statusbarManager.SetLanguageId();

            Thread.CurrentThread.CurrentUICulture = GenericUtilities.GetCulture(languageCode.Replace('_', '-'));

            // Right-to-left layout is turned on only when the new UI culture equals the table
            // entry for "ar", and is turned off for every other language.
            GenericUtilities.ThemeParser.RightToLeft = Thread.CurrentThread.CurrentUICulture ==
                                                       GenericUtilities.CultureHT["ar"];

            GenericUtilities.ThemeParser.ApplyTheme(form);
            // Re-themes the application main form as well when the form passed in is a different
            // one, so both pick up the new language and direction.
            if (AppHelper.AppMainForm != null && !(form is MainForm))
            {
                GenericUtilities.ThemeParser.ApplyTheme(AppHelper.AppMainForm);
            }

            // EVENT LANGUAGECHANGED
            if (LanguageChanged != null)
            {
                // When no handler is subscribed the result stays true, so the language is still
                // saved.
                areThemesAndLanguageCorrectlyLoaded = LanguageChanged(this, languageCode.Replace('-', '_'));
            }

            // Aggiorna i file appconfig e gui con il valore lingua selezionato dalla combo di GUIMaster (solo se le modifiche sono andate a buon fine)
            if (areThemesAndLanguageCorrectlyLoaded)
                IniFileManager.SetLanguage(languageCode.Replace('-', '_'));

            return areThemesAndLanguageCorrectlyLoaded;
        }

        #region Methods

        /// <summary>
        /// Sets tab order and fills the main panel according to the visual mode, then adds the
        /// validator. The validator's visibility is computed last because it depends on the flags
        /// each case sets.
        /// </summary>
        private void BuildGUI()
        {
            if (_sdcModule != null)
            {
                _sdcModule.Sdc.TabIndex = 0;
            }

            _validityManagerModule.BTValidityGUI.TabIndex = 1;

            switch (_visualMode)
            {
                // Requires an SDC module, because SetSDCVisible reads its view.
                case GuiMasterVisualMode.ONLY_SDC:
                    SetSDCVisible();
                    break;

                case GuiMasterVisualMode.GENERIC:
                    SetMainPanelContent(_nothingPanel);
                    _nothingPanelVisible = true;
                    _sdcVisible = false;
                    break;

                // Requires the plant manager, UPNP searcher and device selector, all docked into
                // the window with the searcher and selector pinned. An unlisted mode leaves the
                // main panel empty with both flags false.
                case GuiMasterVisualMode.ONLY_PLANT:
                    _mainForm.AddWpfControlToMainPanel(_plantManagerManager._BTPlantManagerGUI);
                    _mainForm.AddSearcher(_UPNPSearcherManagerModule.UPNPSearcherUserControlGUI);
                    _mainForm.AddSelector(_deviceSelectorManager.DeviceSelectorGUI);
                    _sdcVisible = false;
                    _nothingPanelVisible = false;
                    _mainForm.PinSearcher(true);
                    _mainForm.PinSelector(true);
                    break;
            }

            _mainForm.AddValidator(_validityManagerModule.BTValidityGUI);
            SetValidatorVisibility();
        }

        /// <summary>
        /// The validator shows only when the global setting allows it and the placeholder panel is
        /// not in front.
        /// </summary>
        internal void SetValidatorVisibility()
        {
            if (_mainForm != null)
            {
                _mainForm.SetValidatorVisibility(GenericUtilities.IsValidatorVisible && !_nothingPanelVisible);
            }
        }

        private void SetMainPanelContent(Control ctrl)
        {
            _mainForm.AddWindowsFormControlToMainPanel(ctrl);
        }

        /// <summary>
        /// Picks the hosting path from the runtime type: a WinForms Control is added directly and a
        /// WPF UserControl through the WPF host. Any other object is ignored.
        /// </summary>
        private void SetMainPanelContent(object obj)
        {
            if (obj is Control)
            {
                _mainForm.AddWindowsFormControlToMainPanel((Control)obj);
            }
            else if (obj is UserControl)
            {
                _mainForm.AddWpfControlToMainPanel(obj);
            }
        }

        private bool IsProjectModified()
        {
            // Masks out the modified bit, so other flags in the status do not change the answer.
            return (_projectStatus & ProjectStatus.APP_MODIFIED) == ProjectStatus.APP_MODIFIED;
        }

        /// <summary>
        /// Does nothing if the SDC view is already shown. Otherwise it puts the view in the main
        /// panel, updates both flags, and refreshes commands and the validator in that order so
        /// they read the new flags.
        /// </summary>
        internal void SetSDCVisible()
        {
            if (_sdcVisible)
            {
                return;
            }

            // The cast selects the object overload, so the view's runtime type decides between
            // WinForms and WPF hosting.
            SetMainPanelContent((object)_sdcModule.Sdc);
            _sdcVisible = true;
            _nothingPanelVisible = false;
            SetCommandStatus();
            SetValidatorVisibility();
        }

        /// <summary>
        /// Passes the placeholder and monitoring flags to the main form, which decides which
        /// commands are enabled.
        /// </summary>
        internal void SetCommandStatus()
        {
            _mainForm.SetCommandStatus(_nothingPanelVisible, _monitoringStarted);
        }

        /// <summary>
        /// Hands the device selection mode to the main form, which sets up the plant menu for it.
        /// </summary>
        internal void EnablePlantMenu(DeviceSelectionMode deviceSelectionMode)
        {
            _mainForm.EnablePlantMenu(deviceSelectionMode);
        }
        #endregion

    }
}
