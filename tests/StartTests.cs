/*
 * Checks what each visual mode places on the main form, where Controls[0] is the main panel and
 * Controls[1] and Controls[2] are the side panels. It also checks that construction without
 * application attributes fails and that SetSdcModule puts an SDC view into the main panel.
 */
using System;
using calravia.GUIMaster;
using CalraVia.BTValidityManagerWpf;
using CalraVia.Core.Exceptions;
using CalraVia.GUI.DeviceSelector;
using CalraVia.GUI.PlantManager;
using CalraVia.GUI.Template.v2;
using CalraVia.GUI.UPNPSearcher;
using CalraVia.SDC;
using CalraVia.GUIMasterCommon;
using CalraVia.GUIMasterCommon.UI;
using Xunit;

namespace Tests
{
    public class StartTests : GUIMasterTest
    {
        [Fact]
        public void GenericModeShowsThePlaceholderAndHidesTheValidator()
        {
            Start(GuiMasterVisualMode.GENERIC);

            Assert.True(Form.Visible);
            // The placeholder is the main panel's first child, and the validity view stays hidden
            // in this mode.
            Assert.IsType<NothingPanel>(Form.Controls[0].Controls[0]);
            Assert.False(ValidityManager.BTValidityGUI.Visible);
        }

        [Fact]
        public void PlantModeShowsThePlantViewTheSidePanelsAndTheValidator()
        {
            Start(GuiMasterVisualMode.ONLY_PLANT);

            Assert.True(PlantManager._BTPlantManagerGUI.Visible);
            Assert.Same(Form.Controls[0], PlantManager._BTPlantManagerGUI.Parent);
            Assert.True(Form.Controls[1].Visible);
            Assert.True(Form.Controls[2].Visible);
            Assert.True(ValidityManager.BTValidityGUI.Visible);
        }

        [Fact]
        public void StartWithoutApplicationAttributesThrowsTheStartError()
        {
            // Built directly rather than through Start, so the GuiMaster field stays null and
            // Dispose has nothing to release.
            var exception = Assert.Throws<BTException>(() => new GUIMaster(new BTThemeParser(), null, false, true, MenuItems.ALL, new SDCManager(),
                new ValidityManager(), GuiMasterVisualMode.GENERIC, null, new UPNPSearcherManager(), new PlantManagerManager(), new DeviceSelectorManager()));

            // The start error is a BTException that wraps a NullReferenceException.
            Assert.IsType<NullReferenceException>(exception.InnerException);
        }

        [Fact]
        public void SetSdcModulePutsTheSdcViewInTheMainPanel()
        {
            Start(GuiMasterVisualMode.GENERIC);
            var sdcModule = new SDCManager();

            // A module given after a GENERIC start must put its view, shown, into the main panel.
            GuiMaster.SetSdcModule(sdcModule);

            Assert.Same(Form.Controls[0], sdcModule.Sdc.Parent);
            Assert.True(sdcModule.Sdc.Visible);
        }
    }
}
