/*
 * Reads the status strip by index, with each test starting from a plant-mode GUIMaster: 0 is the
 * project status, 1 the file name, 2 the validity, 3 the rotating bar and 4 the progress bar.
 */
using System.Windows.Forms;
using CalraVia.GUIMasterCommon;
using Xunit;

namespace Tests
{
    public class StatusBarTests : GUIMasterTest
    {
        public StatusBarTests()
        {
            Start(GuiMasterVisualMode.ONLY_PLANT);
        }

        private ToolStripItem StatusItem(int index)
        {
            return Form.StatusStrip.Items[index];
        }

        [Fact]
        public void ProjectStatusAndFileNameShowAndTheFileNameKeepsTheStatus()
        {
            // APP_OPENED | APP_MODIFIED is 2 | 4 = 6, and its texts are joined as "Project opened,
            // Modified"; setting the file name afterwards must not replace the status.
            GuiMaster.SetProjectStatus(ProjectStatus.APP_OPENED | ProjectStatus.APP_MODIFIED);
            GuiMaster.SetFileName("plant.prj");

            Assert.Equal("Project opened, Modified", StatusItem(0).Text);
            Assert.Equal("plant.prj", StatusItem(1).Text);
        }

        [Fact]
        public void ValidityShowsItsIconAndText()
        {
            GuiMaster.SetProjectValidity(false);
            Assert.Equal("Project not valid", StatusItem(2).Text);
            Assert.NotNull(StatusItem(2).Image);

            GuiMaster.SetProjectValidity(true);
            Assert.Equal("Project valid", StatusItem(2).Text);
        }

        [Fact]
        public void RotatingBarShowsWhileItRuns()
        {
            GuiMaster.StartRotatingBar();
            // Available tells whether the item takes part in the layout, apart from whether the
            // strip is on screen.
            Assert.True(StatusItem(3).Available);

            GuiMaster.StopRotatingBar();
            Assert.False(StatusItem(3).Available);
        }

        [Fact]
        public void ProgressShowsItsMaximumAndValueUntilStopped()
        {
            var progressBar = (ToolStripProgressBar)StatusItem(4);

            // Both the maximum 10 and the value 4 must show while the bar runs; StopProgressWait
            // hides the bar.
            GuiMaster.StartProgressWait(10);
            GuiMaster.UpdateProgressWait(4);
            Assert.True(progressBar.Available);
            Assert.Equal(10, progressBar.Maximum);
            Assert.Equal(4, progressBar.Value);

            GuiMaster.StopProgressWait();
            Assert.False(progressBar.Available);
        }
    }
}
