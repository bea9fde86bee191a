/*
 * Clicks menu items of a plant-mode GUIMaster and checks, in Record's format, which host event
 * each one raises and with what parameter, and how the enabled state of related items follows.
 * MenuStateTests needs its own mode or menu flags, so each of its tests calls Start itself before
 * checking which commands are shown or enabled.
 */
using System.Collections.Generic;
using CalraVia.GUI.PlantManager.GUI;
using CalraVia.GUIMasterCommon;
using CalraVia.GUIMasterCommon.UI;
using Xunit;

namespace Tests
{
    public class MenuTests : GUIMasterTest
    {
        public MenuTests()
        {
            Start(GuiMasterVisualMode.ONLY_PLANT);
        }

        [Fact]
        public void SaveProjectAsReachesTheHost()
        {
            GuiMaster.SaveProjectRequested += Record("SaveProjectRequested");

            Click("saveProjectAs");

            Assert.Equal(new[] { "SaveProjectRequested True" }, Events);
        }

        [Fact]
        public void TestSelectionReachesTheHostUnderItsPublicName()
        {
            GuiMaster.TestSelectionAndRunSelected += Record("TestSelectionAndRunSelected");

            Click("testSelection");

            // The trailing space shows that the event carries a null parameter.
            Assert.Equal(new[] { "TestSelectionAndRunSelected " }, Events);
        }

        [Fact]
        public void MonitoringReachesTheHostAndTheMenuFollowsIt()
        {
            GuiMaster.BeginMonitoringRequested += Record("BeginMonitoringRequested");
            GuiMaster.StopMonitoringRequested += Record("StopMonitoringRequested");

            // Start and stop are exclusive: each click disables its own item and enables the
            // other.
            Click("beginMonitoring");
            Assert.False(MenuItem("beginMonitoring").Enabled);
            Assert.True(MenuItem("stopMonitoring").Enabled);

            Click("stopMonitoring");
            Assert.True(MenuItem("beginMonitoring").Enabled);
            Assert.False(MenuItem("stopMonitoring").Enabled);
            Assert.Equal(new[] { "BeginMonitoringRequested ", "StopMonitoringRequested " }, Events);
        }

        [Fact]
        public void ActivateLoggingSendsTheCheckedState()
        {
            GuiMaster.ActivateLoggingRequested += Record("ActivateLoggingRequested");

            // After each of the two clicks, the parameter is the item's checked state: true, then
            // false.
            Click("activateLogs");
            Click("activateLogs");

            Assert.Equal(new[] { "ActivateLoggingRequested True", "ActivateLoggingRequested False" }, Events);
        }

        [Fact]
        public void ExportDeviceRaisesBothExportEventsWithItsFlags()
        {
            GuiMaster.ExportDeviceRequested += Record("ExportDeviceRequested");
            // C# requires this handler to assign cancelled; it sets false, and the test checks
            // only the flags.
            GuiMaster.ExportDeviceRequestedWithCancel += (object sender, object param, out bool cancelled) =>
            {
                Events.Add("ExportDeviceRequestedWithCancel " + string.Join(",", (List<bool>)param));
                cancelled = false;
            };

            Click("exportDeviceAs");

            // One click raises both events, the plain one first, each with a list of two true
            // flags.
            Assert.Equal(new[] { "ExportDeviceRequested True,True", "ExportDeviceRequestedWithCancel True,True" }, Events);
        }

        [Fact]
        public void AddDeviceReachesTheHost()
        {
            GuiMaster.AddDeviceRequested += Record("AddDeviceRequested");

            Click("addDevice");

            Assert.Equal(new[] { "AddDeviceRequested " }, Events);
        }

        [Fact]
        public void SelectAllChecksEveryDeviceOfThePlant()
        {
            // The command reaches the plant manager, which Start gave two devices.
            Click("selectAll");
            Assert.Equal(2, PlantManager._BTPlantManagerGUI.CheckedItems.Count);

            Click("selectNone");
            Assert.Empty(PlantManager._BTPlantManagerGUI.CheckedItems);
        }

        [Fact]
        public void EnablePlantMenuFollowsTheSelection()
        {
            // SINGLE enables configuring; MULTIPLE disables configuring but enables removing; NONE
            // disables both removing and exporting.
            GuiMaster.EnablePlantMenu(DeviceSelectionMode.SINGLE);
            Assert.True(MenuItem("configureDevice").Enabled);

            GuiMaster.EnablePlantMenu(DeviceSelectionMode.MULTIPLE);
            Assert.False(MenuItem("configureDevice").Enabled);
            Assert.True(MenuItem("removeDevices").Enabled);

            GuiMaster.EnablePlantMenu(DeviceSelectionMode.NONE);
            Assert.False(MenuItem("removeDevices").Enabled);
            Assert.False(MenuItem("exportDevice").Enabled);
        }

        [Fact]
        public void AfterDisposeTheMenuNoLongerReachesTheHost()
        {
            GuiMaster.NewProjectRequested += Record("NewProjectRequested");

            // Only GUIMaster is disposed; the form stays up, so the click can still happen, and it
            // must no longer reach the host.
            GuiMaster.Dispose();
            Click("newProject");

            Assert.Empty(Events);
        }
    }

    public class MenuStateTests : GUIMasterTest
    {
        [Fact]
        public void MenuItemsSayWhichCommandsShowAndThePlantMenuCanBeHidden()
        {
            // Only the two flagged commands are shown; Available is read rather than Visible
            // because Visible is false for any item whose drop-down is not open.
            Start(GuiMasterVisualMode.ONLY_PLANT, MenuItems.NEW_PROJECT | MenuItems.NEW_PLANT);
            Assert.True(MenuItem("newProject").Available);
            Assert.False(MenuItem("openProject").Available);

            GuiMaster.HidePlantManagerMenu(true);
            Assert.False(MenuItem("plant").Available);

            // Showing the plant menu again keeps the per-command flags, so newPlant shows and
            // openPlant stays hidden.
            GuiMaster.HidePlantManagerMenu(false);
            Assert.True(MenuItem("plant").Available);
            Assert.True(MenuItem("newPlant").Available);
            Assert.False(MenuItem("openPlant").Available);
        }

        [Fact]
        public void ThePlaceholderDisablesTheProjectCommands()
        {
            // A GENERIC start shows the placeholder panel; of the commands checked here, only
            // newProject is enabled.
            Start(GuiMasterVisualMode.GENERIC);

            Assert.True(MenuItem("newProject").Enabled);
            Assert.False(MenuItem("saveProject").Enabled);
            Assert.False(MenuItem("beginMonitoring").Enabled);
        }

        [Fact]
        public void EnableDownlaodSwitchesDownload()
        {
            Start(GuiMasterVisualMode.ONLY_PLANT);

            // EnableDownlaod is spelled as it is declared on GUIMaster.
            GuiMaster.EnableDownlaod(false);
            Assert.False(MenuItem("download").Enabled);

            GuiMaster.EnableDownlaod(true);
            Assert.True(MenuItem("download").Enabled);
        }
    }
}
