/*
 * Wraps the application's main window behind one object: the constructor hands the theme,
 * attributes, menu items and manager modules to GenericUtilities, then subscribes to the events of
 * AppHelper.Controller. Each controller event is relayed by a private Controller_ handler to a
 * public event of the same kind on this class, so callers subscribe here rather than to the
 * controller, and a relay does nothing when its event has no subscriber. Two relays, for a
 * language change and its confirmation, return a bool that defaults to true, and one export relay
 * carries an out cancelled flag back to the controller. Calls in the other direction, such as
 * project status, progress and menu settings, are forwarded to AppHelper.Controller or
 * AppHelper.AppMainForm. Dispose removes the subscriptions the constructor made; until it runs,
 * the controller's events hold delegates that reference this instance.
 */
using System;
using System.Windows.Forms;
using Core = CalraVia.Core;
using System.Collections;
using calravia.GUIMaster.Utilities;
using CalraVia.GUIMasterCommon;
using CalraVia.GUIMasterCommon.UI;

namespace calravia.GUIMaster
{
    /// <summary>
    /// Derives from GUIMasterModule, whose ErrorCollected event is overridden below and whose
    /// AppAttributes property is written by the device information methods at the end of the class.
    /// </summary>
    public class GUIMaster : GUIMasterModule
    {
        /// <summary>
        /// Sealed override of the base event, so subclasses cannot replace it; the constructor
        /// raises it when start-up fails and a handler is attached.
        /// </summary>
        public sealed override event ErrorCollectedEventHandler ErrorCollected;
        /// <summary>
        /// Raised with the flag the controller passes when the main form closes, telling
        /// subscribers whether a save was asked for.
        /// </summary>
        public event GUIClosedEventHandler GUIClosed;
        /// <summary>
        /// Handlers return a bool; with several subscribers only the last one's value reaches the
        /// controller, because that is how a multicast delegate with a return value behaves.
        /// </summary>
        public event GUILanguageChangedEventHandler GUILanguageChanged;
        public event GUICommandEventHandler NewProjectRequested;
        public event GUICommandEventHandler SaveProjectRequested;
        public event GUICommandEventHandler OpenProjectRequested;
        public event GUICommandEventHandler AppInfoRequested;
        public event GUICommandEventHandler UploadRequested;
        public event GUICommandEventHandler DownloadRequested;
        public event GUICommandEventHandler UpdateFirmwareRequested;
        public event GUICommandEventHandler DeviceInfoRequested;
        public event GUICommandEventHandler ImportRequested;
        public event GUICommandEventHandler PrintToFileRequested;
        public event GUICommandEventHandler BeginMonitoringRequested;
        public event GUICommandEventHandler StopMonitoringRequested;
        public event GUICommandEventHandler ChangeDeviceRequested;
        /// <summary>
        /// Relayed from the controller's ModBusNodesVisibilityChanged, with the same node list and
        /// this object as sender.
        /// </summary>
        public event GUIModBasNodesVisibilityEventHandler ModBasNodesVisibilityChanged;
        /// <summary>
        /// Asked before a language change goes ahead; when nothing subscribes, the relay answers
        /// true.
        /// </summary>
        public event GUIAskUserEventHandler ConfirmLanguageChangedRequested;
        public event GUICommandEventHandler CSVExportRequested;
        /// <summary>
        /// Raised from the controller's TestSelectionAndExecutionRequested, with the controller's
        /// own sender passed through rather than this object.
        /// </summary>
        public event GUICommandEventHandler TestSelectionAndRunSelected;
        public event GUICommandEventHandler ActivateLoggingRequested;
        public event GUICommandEventHandler InitialMenuMatricialRequested;

        /// <summary>
        /// The plant and device events from here down are relayed with the sender the controller
        /// supplied, not with this object, unlike most of the project events above.
        /// </summary>
        public event GUICommandEventHandler NewPlantRequested;
        public event GUICommandEventHandler OpenPlantRequested;
        public event GUICommandEventHandler SavePlantRequested;
        public event GUICommandEventHandler ConfigureDeviceRequested;
        public event GUICommandEventHandler AddDeviceRequested;
        public event GUICommandEventHandler RemoveDeviceRequested;
        public event GUICommandEventHandler ExportDeviceRequested;
        /// <summary>
        /// Carries an out cancelled flag so a subscriber can tell the controller to abandon the
        /// export; it is relayed separately from ExportDeviceRequested.
        /// </summary>
        public event GUICommandEventWithCancelHandler ExportDeviceRequestedWithCancel;
        public event GUICommandEventHandler ImportDeviceRequested;
        public event GUICommandEventHandler CheckVersionRequested;
        

        /// <summary>
        /// Takes every module the window needs and passes each one on to GenericUtilities; none of
        /// them is stored in a field of this class.
        /// </summary>
        public GUIMaster(CalraVia.GUI.Template.v2.BTThemeParser themeParser, Hashtable appAttributesHT, bool textID, bool isValidatorVisible, MenuItems menuItems,
            CalraVia.SDC.SDCManager sdcModule, CalraVia.BTValidityManagerWpf.ValidityManager validityManagerModule, GuiMasterVisualMode visualMode, string imagePath, CalraVia.GUI.UPNPSearcher.UPNPSearcherManager uPNPSearcherManager,
            CalraVia.GUI.PlantManager.PlantManagerManager plantManagerManager, CalraVia.GUI.DeviceSelector.DeviceSelectorManager deviceSelectorManager)
        {
            // Any exception during start-up is reported through ErrorCollected when something has
            // subscribed, and otherwise rethrown as a BTException, so a caller never gets an object
            // whose initialisation stopped part way.
            try
            {
                LogManager.Log("--> GUIMaster lauched");
                // The theme parser is set first, ahead of the attribute and application set-up
                // calls that follow.
                GenericUtilities.ThemeParser = themeParser;
                GenericUtilities.GetAppAttributes(appAttributesHT);
                GenericUtilities.InitApplication(isValidatorVisible, menuItems, sdcModule, validityManagerModule, visualMode, imagePath, uPNPSearcherManager, plantManagerManager, deviceSelectorManager);
                // textID is applied only after InitApplication, on the ResourceManager that
                // GenericUtilities exposes at that point.
                GenericUtilities.ResourceManager.TextID = textID;
                // Subscribing comes last, so if any earlier step throws, this instance has
                // attached nothing to AppHelper.Controller and Dispose has nothing to undo.
                AssignEventHandlers();
            }
            catch (Exception ex)
            {
                // Raised only when something has subscribed to ErrorCollected at that point;
                // otherwise the exception is rethrown.
                if(ErrorCollected != null)
                    ErrorCollected(this, new Core.Exceptions.BTException(Core.Exceptions.BT_MNG_ID.CFG_INCONSISTENT_APP_CONFIG, ex)); //Supponiamo non ci siano già ereditari, perché ho creato l'eccezione poco fa
                else
                    throw new Core.Exceptions.BTException(Core.Exceptions.BT_MNG_ID.CFG_INCONSISTENT_APP_CONFIG, ex);
            }
        }

        /// <summary>
        /// Attaches one private relay per controller event. The two export events are bound to two
        /// overloads of Controller_ExportDeviceRequested, chosen by the delegate type: the plain
        /// GUICommandEventHandler one and the one with the out cancelled parameter. Every line here
        /// has a matching removal in UnassignEventHandlers, so adding an event means adding both
        /// lines.
        /// </summary>
        private void AssignEventHandlers()
        {
            AppHelper.Controller.MainFormClosed += new GUIClosedEventHandler(Controller_MainFormClosed);
            AppHelper.Controller.LanguageChanged += new GUILanguageChangedEventHandler(Controller_LanguageChanged);
            AppHelper.Controller.InitialMenuMatricialRequested += new GUICommandEventHandler(Controller_InitialMenuMatricialRequested);
            AppHelper.Controller.NewProjectRequested += new GUICommandEventHandler(Controller_NewProjectRequested);
            AppHelper.Controller.SaveProjectRequested += new GUICommandEventHandler(Controller_SaveProjectRequested);
            AppHelper.Controller.OpenProjectRequested += new GUICommandEventHandler(Controller_OpenProjectRequested);
            AppHelper.Controller.AppInfoRequested += new GUICommandEventHandler(Controller_AppInfoRequested);
            AppHelper.Controller.UploadRequested += new GUICommandEventHandler(Controller_UploadRequested);
            AppHelper.Controller.DownloadRequested += new GUICommandEventHandler(Controller_DownloadRequested);
            AppHelper.Controller.UpdateFirmwareRequested += new GUICommandEventHandler(Controller_UpdateFirmwareRequested);
            AppHelper.Controller.DeviceInfoRequested += new GUICommandEventHandler(Controller_DeviceInfoRequested);
            AppHelper.Controller.ImportRequested += new GUICommandEventHandler(Controller_ImportRequested);
            AppHelper.Controller.PrintToFileRequested += new GUICommandEventHandler(Controller_PrintToFileRequested);
            AppHelper.Controller.BeginMonitoringRequested += new GUICommandEventHandler(Controller_BeginMonitoringRequested);
            AppHelper.Controller.StopMonitoringRequested += new GUICommandEventHandler(Controller_StopMonitoringRequested);
            AppHelper.Controller.ChangeDeviceRequested += new GUICommandEventHandler(Controller_ChangeDeviceRequested);
            AppHelper.Controller.ModBusNodesVisibilityChanged += new GUIModBasNodesVisibilityEventHandler(Controller_ModBasNodesVisibilityChanged);
            AppHelper.Controller.CSVExportRequested +=new GUICommandEventHandler(Controller_CSVExportRequested);
            AppHelper.Controller.ConfirmLanguageChangedRequested += new GUIAskUserEventHandler(Controller_ConfirmLanguageChangedRequested);
            AppHelper.Controller.TestSelectionAndExecutionRequested += new GUICommandEventHandler(Controller_TestSelectionAndExecutionRequested);
            AppHelper.Controller.ActivateLoggingRequested += new GUICommandEventHandler(Controller_ActivateLoggingRequested);
            
            AppHelper.Controller.NewPlantRequested += new GUICommandEventHandler(Controller_NewPlantRequested);
            AppHelper.Controller.OpenPlantRequested += new GUICommandEventHandler(Controller_OpenPlantRequested);
            AppHelper.Controller.SavePlantRequested += new GUICommandEventHandler(Controller_SavePlantRequested);
            AppHelper.Controller.ConfigureDeviceRequested += new GUICommandEventHandler(Controller_ConfigureDeviceRequested);
            AppHelper.Controller.AddDeviceRequested += new GUICommandEventHandler(Controller_AddDeviceRequested);
            AppHelper.Controller.RemoveDeviceRequested += new GUICommandEventHandler(Controller_RemoveDeviceRequested);
            AppHelper.Controller.ExportDeviceRequested += new GUICommandEventHandler(Controller_ExportDeviceRequested);
            AppHelper.Controller.ExportDeviceRequestedWithCancel += new GUICommandEventWithCancelHandler(Controller_ExportDeviceRequested);
            AppHelper.Controller.ImportDeviceRequested += new GUICommandEventHandler(Controller_ImportDeviceRequested);
            AppHelper.Controller.CheckVersionRequested += new GUICommandEventHandler(Controller_CheckVersionRequested);
        
        }

        /// <summary>
        /// Removes each subscription made by AssignEventHandlers. Building a new delegate for
        /// removal works because delegates compare equal when their target and method match, so
        /// this instance's handler is found and taken off. Removing a delegate that is not attached
        /// leaves the event unchanged, so a second call does nothing further.
        /// </summary>
        private void UnassignEventHandlers()
        {
            AppHelper.Controller.MainFormClosed -= new GUIClosedEventHandler(Controller_MainFormClosed);
            AppHelper.Controller.LanguageChanged -= new GUILanguageChangedEventHandler(Controller_LanguageChanged);
            AppHelper.Controller.InitialMenuMatricialRequested -= new GUICommandEventHandler(Controller_InitialMenuMatricialRequested);
            AppHelper.Controller.NewProjectRequested -= new GUICommandEventHandler(Controller_NewProjectRequested);
            AppHelper.Controller.SaveProjectRequested -= new GUICommandEventHandler(Controller_SaveProjectRequested);
            AppHelper.Controller.OpenProjectRequested -= new GUICommandEventHandler(Controller_OpenProjectRequested);
            AppHelper.Controller.AppInfoRequested -= new GUICommandEventHandler(Controller_AppInfoRequested);
            AppHelper.Controller.UploadRequested -= new GUICommandEventHandler(Controller_UploadRequested);
            AppHelper.Controller.DownloadRequested -= new GUICommandEventHandler(Controller_DownloadRequested);
            AppHelper.Controller.UpdateFirmwareRequested -= new GUICommandEventHandler(Controller_UpdateFirmwareRequested);
            AppHelper.Controller.DeviceInfoRequested -= new GUICommandEventHandler(Controller_DeviceInfoRequested);
            AppHelper.Controller.ImportRequested -= new GUICommandEventHandler(Controller_ImportRequested);
            AppHelper.Controller.PrintToFileRequested -= new GUICommandEventHandler(Controller_PrintToFileRequested);
            AppHelper.Controller.BeginMonitoringRequested -= new GUICommandEventHandler(Controller_BeginMonitoringRequested);
            AppHelper.Controller.StopMonitoringRequested -= new GUICommandEventHandler(Controller_StopMonitoringRequested);
            AppHelper.Controller.ChangeDeviceRequested -= new GUICommandEventHandler(Controller_ChangeDeviceRequested);
            AppHelper.Controller.ModBusNodesVisibilityChanged -= new GUIModBasNodesVisibilityEventHandler(Controller_ModBasNodesVisibilityChanged);
            AppHelper.Controller.CSVExportRequested -= new GUICommandEventHandler(Controller_CSVExportRequested);
            AppHelper.Controller.ConfirmLanguageChangedRequested -= new GUIAskUserEventHandler(Controller_ConfirmLanguageChangedRequested);
            AppHelper.Controller.TestSelectionAndExecutionRequested -= new GUICommandEventHandler(Controller_TestSelectionAndExecutionRequested);
            AppHelper.Controller.ActivateLoggingRequested -= new GUICommandEventHandler(Controller_ActivateLoggingRequested);
            AppHelper.Controller.NewPlantRequested -= new GUICommandEventHandler(Controller_NewPlantRequested);
            AppHelper.Controller.OpenPlantRequested -= new GUICommandEventHandler(Controller_OpenPlantRequested);
            AppHelper.Controller.SavePlantRequested -= new GUICommandEventHandler(Controller_SavePlantRequested);
            AppHelper.Controller.ConfigureDeviceRequested -= new GUICommandEventHandler(Controller_ConfigureDeviceRequested);
            AppHelper.Controller.AddDeviceRequested -= new GUICommandEventHandler(Controller_AddDeviceRequested);
            AppHelper.Controller.RemoveDeviceRequested -= new GUICommandEventHandler(Controller_RemoveDeviceRequested);
            AppHelper.Controller.ExportDeviceRequested -= new GUICommandEventHandler(Controller_ExportDeviceRequested);
            // Removal uses the same delegate type as in AssignEventHandlers, so the cancel-aware
            // overload is the one taken off here.
            AppHelper.Controller.ExportDeviceRequestedWithCancel -= new GUICommandEventWithCancelHandler(Controller_ExportDeviceRequested);
            AppHelper.Controller.ImportDeviceRequested -= new GUICommandEventHandler(Controller_ImportDeviceRequested);
            AppHelper.Controller.CheckVersionRequested -= new GUICommandEventHandler(Controller_CheckVersionRequested);
        
        }

        /// <summary>
        /// Like the other relays, raises the public event only when it has a subscriber; here the
        /// controller's sender is passed on rather than this object.
        /// </summary>
        void Controller_InitialMenuMatricialRequested(object sender, object param)
        {
            if (InitialMenuMatricialRequested != null)
                InitialMenuMatricialRequested(sender, param);
        }

        void Controller_ActivateLoggingRequested(object sender, object param)
        {
            if (ActivateLoggingRequested != null)
                ActivateLoggingRequested(sender, param);
        }

        void Controller_TestSelectionAndExecutionRequested(object sender, object param)
        {
            if (TestSelectionAndRunSelected != null)
                TestSelectionAndRunSelected(sender, param);
        }

        /// <summary>
        /// Returns the subscriber's answer, defaulting to true when nothing listens, so with no
        /// subscriber the controller receives true. Example: one handler returning false gives
        /// false; handlers returning false and then true give true, the last one's value.
        /// </summary>
        bool Controller_ConfirmLanguageChangedRequested(object param)
        {
            bool result = true;
            if (ConfirmLanguageChangedRequested != null)
                result = ConfirmLanguageChangedRequested(param);
            return result;
        }

        /// <summary>
        /// Relays with this object as sender rather than the controller's; most of the project
        /// command relays below do the same.
        /// </summary>
        void Controller_CSVExportRequested(object sender, object param)
        {
            if (this.CSVExportRequested != null)
            {
                this.CSVExportRequested(this, param);
            }
        }

        /// <summary>
        /// The node list is handed on as the same reference, so changes a subscriber makes to it
        /// are visible to whoever raised the controller event.
        /// </summary>
        void Controller_ModBasNodesVisibilityChanged(object sender, System.Collections.Generic.List<CalraVia.Core.ParametersManagement.GenericTreeItem> nodes)
        {
            if (this.ModBasNodesVisibilityChanged != null)
            {
                this.ModBasNodesVisibilityChanged(this, nodes);
            }
        }

        void Controller_ChangeDeviceRequested(object sender, object param)
        {
            if (this.ChangeDeviceRequested != null)
            {
                this.ChangeDeviceRequested(this, param);
            }
        }

        void Controller_StopMonitoringRequested(object sender, object param)
        {
            if (this.StopMonitoringRequested != null)
            {
                this.StopMonitoringRequested(this, param);
            }
        }

        void Controller_BeginMonitoringRequested(object sender, object param)
        {
            if (this.BeginMonitoringRequested != null)
            {
                this.BeginMonitoringRequested(this, param);
            }
        }

        void Controller_PrintToFileRequested(object sender, object param)
        {
            if (this.PrintToFileRequested != null)
            {
                this.PrintToFileRequested(this, param);
            }
        }

        void Controller_ImportRequested(object sender, object param)
        {
            if (this.ImportRequested != null)
            {
                this.ImportRequested(this, param);
            }
        }

        void Controller_DeviceInfoRequested(object sender, object param)
        {
            if (this.DeviceInfoRequested != null)
            {
                this.DeviceInfoRequested(this, param);
            }
        }

        void Controller_UpdateFirmwareRequested(object sender, object param)
        {
            if (this.UpdateFirmwareRequested != null)
            {
                this.UpdateFirmwareRequested(this, param);
            }
        }

        void Controller_DownloadRequested(object sender, object param)
        {
            if (this.DownloadRequested != null)
            {
                this.DownloadRequested(this, param);
            }
        }

        void Controller_UploadRequested(object sender, object param)
        {
            if (this.UploadRequested != null)
            {
                this.UploadRequested(this, param);
            }
        }

        void Controller_AppInfoRequested(object sender, object param)
        {
            if (this.AppInfoRequested != null)
            {
                this.AppInfoRequested(this, param);
            }
        }

        void Controller_SaveProjectRequested(object sender, object param)
        {
            if (this.SaveProjectRequested != null)
            {
                this.SaveProjectRequested(this, param);
            }
        }

        void Controller_NewProjectRequested(object sender, object param)
        {
            if (this.NewProjectRequested != null)
            {
                this.NewProjectRequested(this, param);
            }
        }

        void Controller_OpenProjectRequested(object sender, object param)
        {
            if (this.OpenProjectRequested != null)
            {
                this.OpenProjectRequested(this, param);
            }
        }

        /// <summary>
        /// Defaults to true when GUILanguageChanged has no subscriber; otherwise the last
        /// subscriber's bool is what the controller gets back.
        /// </summary>
        bool Controller_LanguageChanged(object sender, string languageCode)
        {
            bool result = true;
            if (this.GUILanguageChanged != null)
            {
                result = this.GUILanguageChanged(this, languageCode);
            }
            return result;
        }

        

        /// <summary>
        /// Passes isSaveRequested through unchanged to GUIClosed subscribers, with this object as
        /// sender.
        /// </summary>
        void Controller_MainFormClosed(object sender, bool isSaveRequested)
        {
            if (this.GUIClosed != null)
            {
                this.GUIClosed(this, isSaveRequested);
            }
        }

        void Controller_SavePlantRequested(object sender, object param)
        {
            if (this.SavePlantRequested != null)
            {
                this.SavePlantRequested(sender, param);
            }
        }

        void Controller_OpenPlantRequested(object sender, object param)
        {
            if (this.OpenPlantRequested != null)
            {
                this.OpenPlantRequested(sender, param);
            }
        }

        void Controller_NewPlantRequested(object sender, object param)
        {
            if (this.NewPlantRequested != null)
            {
                this.NewPlantRequested(sender, param);
            }
        }

        void Controller_ConfigureDeviceRequested(object sender, object param)
        {
            if (this.ConfigureDeviceRequested != null)
            {
                this.ConfigureDeviceRequested(sender, param);
            }
        }

        void Controller_AddDeviceRequested(object sender, object param)
        {
            if (AddDeviceRequested != null)
            {
                AddDeviceRequested(sender, param);
            }
        }

        void Controller_RemoveDeviceRequested(object sender, object param)
        {
            if (RemoveDeviceRequested != null)
            {
                RemoveDeviceRequested(sender, param);
            }
        }

        /// <summary>
        /// cancelled is set to false first because an out parameter must be assigned before
        /// returning, so with no subscriber the export is reported as not cancelled. With several
        /// subscribers each writes the same variable, so the last one's value is what the
        /// controller sees.
        /// </summary>
        void Controller_ExportDeviceRequested(object sender, object param, out bool cancelled)
        {
            cancelled = false;
            if (ExportDeviceRequestedWithCancel != null)
            {
                ExportDeviceRequestedWithCancel(sender, param, out cancelled);
            }
        }

        /// <summary>
        /// Overload without the cancel flag, bound to the controller's ExportDeviceRequested; which
        /// overload a subscription uses is decided by the delegate type in AssignEventHandlers.
        /// </summary>
        void Controller_ExportDeviceRequested(object sender, object param)
        {
            if (ExportDeviceRequested != null)
            {
                ExportDeviceRequested(sender, param);
            }
        }

        void Controller_ImportDeviceRequested(object sender, object param)
        {
            if (ImportDeviceRequested != null)
            {
                ImportDeviceRequested(sender, param);
            }
        }

        void Controller_CheckVersionRequested(object sender, object param)
        {
            if (this.CheckVersionRequested != null)
            {
                this.CheckVersionRequested(sender, param);
            }
        }

        /// <summary>
        /// Shows the main form first and then applies menu visibility from
        /// GenericUtilities.MenuItems, so the visibility is set again on each call.
        /// </summary>
        public void Show()
        {
            AppHelper.AppMainForm.Show();
            AppHelper.AppMainForm.SetMenuItemVisibility(GenericUtilities.MenuItems);
        }

        /// <summary>
        /// This setter and the ones that follow up to SetCommandStatus hold no state of their own
        /// and forward straight to AppHelper.Controller.
        /// </summary>
        public void SetProjectStatus(ProjectStatus projectStatus)
        {
            AppHelper.Controller.SetProjectStatus(projectStatus);
        }

        public void SetProjectValidity(bool isProjectValid)
        {
            AppHelper.Controller.SetProjectValidity(isProjectValid);
        }

        public void SetFileName(string fileName)
        {
            AppHelper.Controller.SetFileName(fileName);
        }

        public void EnableDownlaod(bool enable)
        {
            AppHelper.Controller.EnableDownlaod(enable);
        }

        public void StartRotatingBar()
        {
            AppHelper.Controller.StartRotatingBar();
        }

        public void StopRotatingBar()
        {
            AppHelper.Controller.StopRotatingBar();
        }

        /// <summary>
        /// Begins a progress wait, passing prgMaxValue to the controller; UpdateProgressWait then
        /// reports values and StopProgressWait ends the wait.
        /// </summary>
        public void StartProgressWait(int prgMaxValue)
        {
            AppHelper.Controller.StartProgressWait(prgMaxValue);
        }

        public void StopProgressWait()
        {
            AppHelper.Controller.StopProgressWait();
        }

        /// <summary>
        /// Calls ReportProgress with the value unchanged: after StartProgressWait(100),
        /// UpdateProgressWait(40) sends 40, not a computed fraction.
        /// </summary>
        public void UpdateProgressWait(int progress)
        {
            AppHelper.Controller.ReportProgress(progress);
        }

        /// <summary>
        /// Internal twin of StartProgressWait; it and the two internal methods after it make the
        /// same controller calls as their public counterparts.
        /// </summary>
        internal void StartProgressBarWait(int prgMaxValue)
        {
            AppHelper.Controller.StartProgressWait(prgMaxValue);
        }

        internal void StopProgressBarWait()
        {
            AppHelper.Controller.StopProgressWait();
        }

        internal void ReportProgressBar(int prgValue)
        {
            AppHelper.Controller.ReportProgress(prgValue);
        }

        /// <summary>
        /// The list reference is passed on as is, not copied here.
        /// </summary>
        public void SetModBusNodeList(System.Collections.Generic.List<CalraVia.Core.ParametersManagement.GenericTreeItem> modBusNodes)
        {
            AppHelper.Controller.SetModBusNodeList(modBusNodes);
        }

        public void SetSdcModule(CalraVia.SDC.SDCManager sdcModule)
        {
            AppHelper.Controller.SetSdcModule(sdcModule);
        }

        public void SetCommandStatus()
        {
            AppHelper.Controller.SetCommandStatus();

        }

        /// <summary>
        /// Returns the shared AppHelper.AppMainForm rather than a form created by this object.
        /// </summary>
        public MainForm GetGuiMasterForm()
        {
            return AppHelper.AppMainForm;
        }

        /// <summary>
        /// Undoes AssignEventHandlers so the controller's events stop referencing this instance;
        /// the main form is left as it is.
        /// </summary>
        public void Dispose()
        {
            UnassignEventHandlers();
        }

        public void SetSDCVisible()
        {
            AppHelper.Controller.SetSDCVisible();
        }

        public void EnablePlantMenu(CalraVia.GUI.PlantManager.GUI.DeviceSelectionMode deviceSelectionMode)
        {
            AppHelper.Controller.EnablePlantMenu(deviceSelectionMode);
        }

        /// <summary>
        /// Passes GenericUtilities.MenuItems together with the hide flag to the main form, which
        /// applies it to the plant manager menu.
        /// </summary>
        public void HidePlantManagerMenu(bool hide)
        {
            AppHelper.AppMainForm.HidePlantManagerMenu(GenericUtilities.MenuItems, hide);
        }

        /// <summary>
        /// Stores the information on the inherited AppAttributes; ResetDeviceInformations below
        /// sets it back to null, which is what readers of DeviceInformations then see.
        /// </summary>
        public void SetDeviceInformations(DeviceInformationBase deviceInformation)
        {
            this.AppAttributes.DeviceInformations = deviceInformation;
        }

        public void ResetDeviceInformations()
        {
            this.AppAttributes.DeviceInformations = null;
        }

        public override void ChangeLanguage(string languageCode, Core.Resources.TxtResourceManager newMasterRes)
        {
        }
    }
}
