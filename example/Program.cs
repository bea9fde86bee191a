/*
 * Runs GUIMaster as a stand-alone demo with a plant manager of three devices, taking the visual
 * mode, placeholder image path and text-id switch from the command line. Most events only print
 * their name and parameter on the console. The project commands answer by setting file name,
 * status and validity. Upload fakes a long operation: it turns on the busy indicators and starts a
 * five-second timer whose tick turns them off. Checks in the plant view drive which plant commands
 * are enabled. After a sample Modbus node tree is set, the window is shown and the WinForms
 * message loop runs on it until it closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using CalraVia.BTValidityManagerWpf;
using CalraVia.Core.ParametersManagement;
using CalraVia.GUI.DeviceSelector;
using CalraVia.GUI.PlantManager;
using CalraVia.GUI.PlantManager.GUI;
using CalraVia.GUI.Template.v2;
using CalraVia.GUI.UPNPSearcher;
using CalraVia.GUIMasterCommon;
using CalraVia.GUIMasterCommon.UI;
using CalraVia.SDC;

namespace Example
{
    /// <summary>
    /// A host of GUIMaster: it prints every event on the console and answers the project
    /// commands as a configuration program would.
    /// Arguments: [GENERIC|ONLY_PLANT|ONLY_SDC] [placeholder image path] [textid]
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// An empty subclass, giving the demo a concrete type derived from DeviceInformationBase to
        /// pass to SetDeviceInformations.
        /// </summary>
        private class ExampleDeviceInformation : DeviceInformationBase
        {
        }

        /// <summary>
        /// WinForms needs its UI thread to be a single-threaded apartment.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            // Enum.Parse is case-sensitive and throws on a name that is not in
            // GuiMasterVisualMode, so "ONLY_PLANT" works and "only_plant" stops the program; with
            // no arguments the mode is GENERIC.
            var visualMode = args.Length > 0 ? (GuiMasterVisualMode)Enum.Parse(typeof(GuiMasterVisualMode), args[0]) : GuiMasterVisualMode.GENERIC;
            var plantManager = new PlantManagerManager("Device 1", "Device 2", "Device 3");
            // SoftwareFriendlyName is the key GenericUtilities.GetAppAttributes reads. Text-id
            // mode is on only when a third argument equals "textid" exactly, and the image path is
            // null when fewer than two arguments are given.
            var guiMaster = new calravia.GUIMaster.GUIMaster(new BTThemeParser(), new Hashtable { { "SoftwareFriendlyName", "Device_Configurator" } },
                args.Length > 2 && args[2] == "textid", true, MenuItems.ALL, new SDCManager(), new ValidityManager(), visualMode,
                args.Length > 1 ? args[1] : null, new UPNPSearcherManager(), plantManager, new DeviceSelectorManager());
            // A WinForms timer ticks on the UI thread, so its handler can call guiMaster directly;
            // 5000 ms gives a five-second fake upload.
            var uploadTimer = new Timer { Interval = 5000 };

            guiMaster.ErrorCollected += (sender, exception) => Console.WriteLine("ErrorCollected " + exception);
            guiMaster.GUIClosed += (sender, isSaveRequested) => Console.WriteLine("GUIClosed " + isSaveRequested);
            guiMaster.GUILanguageChanged += (sender, languageCode) => Print("GUILanguageChanged", languageCode);
            guiMaster.ConfirmLanguageChangedRequested += param => Print("ConfirmLanguageChangedRequested", param);
            guiMaster.ModBasNodesVisibilityChanged += (sender, nodes) => PrintNodes("ModBasNodesVisibilityChanged", nodes);
            // A new project is flagged as both new and modified, and as not valid until it is
            // checked.
            guiMaster.NewProjectRequested += (sender, param) =>
            {
                Print("NewProjectRequested", param);
                guiMaster.SetFileName("NewProject.prj");
                guiMaster.SetProjectStatus(ProjectStatus.APP_NEW | ProjectStatus.APP_MODIFIED);
                guiMaster.SetProjectValidity(false);
            };
            guiMaster.OpenProjectRequested += (sender, param) =>
            {
                Print("OpenProjectRequested", param);
                guiMaster.SetFileName("Project.prj");
                guiMaster.SetProjectStatus(ProjectStatus.APP_OPENED);
                guiMaster.SetProjectValidity(true);
            };
            guiMaster.SaveProjectRequested += (sender, param) =>
            {
                Print("SaveProjectRequested", param);
                guiMaster.SetProjectStatus(ProjectStatus.APP_SAVED);
            };
            // Download stays disabled and both indicators stay on until the timer tick undoes
            // them; the progress bar shows 4 of 10, that is 40%.
            guiMaster.UploadRequested += (sender, param) =>
            {
                Print("UploadRequested", param);
                guiMaster.EnableDownlaod(false);
                guiMaster.StartRotatingBar();
                guiMaster.StartProgressWait(10);
                guiMaster.UpdateProgressWait(4);
                uploadTimer.Start();
            };
            uploadTimer.Tick += (sender, e) =>
            {
                // Stopping first makes the tick run once per upload instead of every five seconds.
                uploadTimer.Stop();
                guiMaster.StopRotatingBar();
                guiMaster.StopProgressWait();
                guiMaster.EnableDownlaod(true);
            };
            guiMaster.DeviceInfoRequested += (sender, param) =>
            {
                Print("DeviceInfoRequested", param);
                guiMaster.SetDeviceInformations(new ExampleDeviceInformation());
            };
            guiMaster.ChangeDeviceRequested += (sender, param) =>
            {
                Print("ChangeDeviceRequested", param);
                guiMaster.ResetDeviceInformations();
            };
            // A lambda with an out parameter must give every parameter an explicit type. Setting
            // cancelled to false lets the export go on.
            guiMaster.ExportDeviceRequestedWithCancel += (object sender, object param, out bool cancelled) =>
            {
                Print("ExportDeviceRequestedWithCancel", param);
                cancelled = false;
            };
            guiMaster.AppInfoRequested += (sender, param) => Print("AppInfoRequested", param);
            guiMaster.DownloadRequested += (sender, param) => Print("DownloadRequested", param);
            guiMaster.UpdateFirmwareRequested += (sender, param) => Print("UpdateFirmwareRequested", param);
            guiMaster.ImportRequested += (sender, param) => Print("ImportRequested", param);
            guiMaster.PrintToFileRequested += (sender, param) => Print("PrintToFileRequested", param);
            guiMaster.BeginMonitoringRequested += (sender, param) => Print("BeginMonitoringRequested", param);
            guiMaster.StopMonitoringRequested += (sender, param) => Print("StopMonitoringRequested", param);
            guiMaster.CSVExportRequested += (sender, param) => Print("CSVExportRequested", param);
            guiMaster.TestSelectionAndRunSelected += (sender, param) => Print("TestSelectionAndRunSelected", param);
            guiMaster.ActivateLoggingRequested += (sender, param) => Print("ActivateLoggingRequested", param);
            guiMaster.InitialMenuMatricialRequested += (sender, param) => Print("InitialMenuMatricialRequested", param);
            guiMaster.NewPlantRequested += (sender, param) => Print("NewPlantRequested", param);
            guiMaster.OpenPlantRequested += (sender, param) => Print("OpenPlantRequested", param);
            guiMaster.SavePlantRequested += (sender, param) => Print("SavePlantRequested", param);
            guiMaster.ConfigureDeviceRequested += (sender, param) => Print("ConfigureDeviceRequested", param);
            guiMaster.AddDeviceRequested += (sender, param) => Print("AddDeviceRequested", param);
            guiMaster.RemoveDeviceRequested += (sender, param) => Print("RemoveDeviceRequested", param);
            guiMaster.ExportDeviceRequested += (sender, param) => Print("ExportDeviceRequested", param);
            guiMaster.ImportDeviceRequested += (sender, param) => Print("ImportDeviceRequested", param);
            guiMaster.CheckVersionRequested += (sender, param) => Print("CheckVersionRequested", param);

            // The plant menu follows how many devices are checked in the plant view.
            plantManager._BTPlantManagerGUI.ItemCheck += (sender, e) =>
            {
                // ItemCheck is raised before the check state changes, so CheckedItems still holds
                // the old count and the pending change is added by hand. Example: two devices
                // checked and one being unchecked gives 2 - 1 = 1, so SINGLE.
                var count = plantManager._BTPlantManagerGUI.CheckedItems.Count + (e.NewValue == CheckState.Checked ? 1 : -1);
                guiMaster.EnablePlantMenu(count == 0 ? DeviceSelectionMode.NONE : count == 1 ? DeviceSelectionMode.SINGLE : DeviceSelectionMode.MULTIPLE);
            };

            // A two-level tree: Registers with one visible and one hidden child, and a Coils node
            // beside it. PrintNodes walks it again when the visibility event comes back.
            var registers = new GenericTreeItem { Name = "Registers", Visible = true };
            registers.Children.Add(new GenericTreeItem { Name = "Holding registers", Visible = true });
            registers.Children.Add(new GenericTreeItem { Name = "Input registers", Visible = false });
            guiMaster.SetModBusNodeList(new List<GenericTreeItem> { registers, new GenericTreeItem { Name = "Coils", Visible = true } });

            guiMaster.Show();
            // The plant menu is hidden in every mode except ONLY_PLANT.
            guiMaster.HidePlantManagerMenu(visualMode != GuiMasterVisualMode.ONLY_PLANT);
            // Returns only when the GUIMaster form closes.
            Application.Run(guiMaster.GetGuiMasterForm());
        }

        /// <summary>
        /// A List&lt;bool&gt; parameter is printed as its values joined by commas, so [true, false]
        /// prints "True,False". Any other parameter goes through string concatenation, so null
        /// prints as nothing.
        /// </summary>
        private static bool Print(string eventName, object param)
        {
            var flags = param as List<bool>;
            Console.WriteLine(eventName + " " + (flags != null ? string.Join(",", flags) : param));
            return true;
        }

        /// <summary>
        /// Depth-first: each node is printed before its children, and every node's Children is
        /// walked too, including leaves.
        /// </summary>
        private static void PrintNodes(string eventName, List<GenericTreeItem> nodes)
        {
            foreach (var node in nodes)
            {
                Print(eventName, node.Name + " visible=" + node.Visible);
                PrintNodes(eventName, node.Children);
            }
        }
    }
}
