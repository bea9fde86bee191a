/*
 * Exercises the modal dialogs GUIMaster opens in plant mode: the import file chooser and its
 * warning, the ModBus node selector, and the prompts shown on closing. Each test queues one answer
 * per expected dialog before the click or Close that opens them, because those calls do not return
 * until the base class's timer has answered every dialog. The constructor gives GUIMaster a
 * two-level node list and subscribes recorders, so each test compares only the Events list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CalraVia.Core.ParametersManagement;
using CalraVia.GUIMasterCommon;
using Xunit;

namespace Tests
{
    public class DialogTests : GUIMasterTest
    {
        /// <summary>
        /// The path that ChooseFile types into the chooser; the constructor writes the file empty
        /// so that the path names a file that exists.
        /// </summary>
        private readonly string _mhzFile = Path.Combine(Path.GetTempPath(), "data.MHZ");
        /// <summary>
        /// Kept as a field so the cancel test can check that the node object handed to
        /// SetModBusNodeList is left unchanged.
        /// </summary>
        private readonly GenericTreeItem _registers = new GenericTreeItem { Name = "Registers", Visible = true };

        public DialogTests()
        {
            Start(GuiMasterVisualMode.ONLY_PLANT);
            File.WriteAllText(_mhzFile, "");
            _registers.Children.Add(new GenericTreeItem { Name = "Coils", Visible = true });
            GuiMaster.SetModBusNodeList(new List<GenericTreeItem> { _registers });
            GuiMaster.ImportRequested += Record("ImportRequested");
            // Records only the first child's visibility, so an unchecked Coils box shows up as
            // "Coils False".
            GuiMaster.ModBasNodesVisibilityChanged += (sender, nodes) => Events.Add("Coils " + nodes[0].Children[0].Visible);
            GuiMaster.GUIClosed += (sender, isSaveRequested) => Events.Add("GUIClosed " + isSaveRequested);
        }

        [Fact]
        public void ImportSendsTheChosenFileAfterTheWarning()
        {
            AnswerDialogs(ChooseFile(_mhzFile), Press(DialogResult.OK));

            Click("import");

            Assert.Equal(new[] { "ImportRequested " + _mhzFile }, Events);
        }

        [Fact]
        public void ImportCancelledAtEitherStepSendsNothing()
        {
            // Two clicks use three answers: the first click's chooser is cancelled; on the second
            // click the file is chosen and the warning that follows is cancelled.
            AnswerDialogs(Press(DialogResult.Cancel), ChooseFile(_mhzFile), Press(DialogResult.Cancel));

            Click("import");
            Click("import");

            Assert.Empty(Events);
        }

        [Fact]
        public void ModBusNodesOkSendsTheBoxesAndTheNextOpeningShowsThem()
        {
            // Controls[0] is the tree because the selector adds it first; the first answer
            // unchecks Coils and confirms, and the second only records whether the reopened dialog
            // still shows it unchecked, then cancels.
            AnswerDialogs(form =>
            {
                ((TreeView)form.Controls[0]).Nodes[0].Nodes[0].Checked = false;
                form.DialogResult = DialogResult.OK;
            }, form =>
            {
                Events.Add("shown " + ((TreeView)form.Controls[0]).Nodes[0].Nodes[0].Checked);
                form.DialogResult = DialogResult.Cancel;
            });

            Click("modBusNodes");
            Click("modBusNodes");

            Assert.Equal(new[] { "Coils False", "shown False" }, Events);
        }

        [Fact]
        public void ModBusNodesCancelSendsNothingAndKeepsTheList()
        {
            AnswerDialogs(form =>
            {
                ((TreeView)form.Controls[0]).Nodes[0].Nodes[0].Checked = false;
                form.DialogResult = DialogResult.Cancel;
            });

            Click("modBusNodes");

            Assert.Empty(Events);
            // Cancelling must not write the box state back into the caller's node.
            Assert.True(_registers.Children[0].Visible);
        }

        [Fact]
        public void ClosingAModifiedProjectWithYesAsksToSaveAndTellsTheHost()
        {
            GuiMaster.SetProjectStatus(ProjectStatus.APP_MODIFIED);
            // The first Yes confirms closing and the second accepts saving; in the unmodified case
            // below, only one question is answered.
            AnswerDialogs(Press(DialogResult.Yes), Press(DialogResult.Yes));

            Click("exit");

            Assert.Equal(new[] { "GUIClosed True" }, Events);
            Assert.True(Form.IsDisposed);
        }

        [Fact]
        public void ClosingAnUnmodifiedProjectDoesNotAskToSave()
        {
            AnswerDialogs(Press(DialogResult.Yes));

            Form.Close();

            Assert.Equal(new[] { "GUIClosed False" }, Events);
        }

        [Fact]
        public void NoToClosingOrCancelToSavingKeepsTheWindow()
        {
            GuiMaster.SetProjectStatus(ProjectStatus.APP_MODIFIED);
            // The first Close is refused with No; the second is confirmed, but its save question
            // is cancelled, so both attempts leave the window open.
            AnswerDialogs(Press(DialogResult.No), Press(DialogResult.Yes), Press(DialogResult.Cancel));

            Form.Close();
            Form.Close();

            Assert.Empty(Events);
            Assert.True(Form.Visible);
        }

        /// <summary>
        /// Types the path into every editable combo box among the form's top-level controls,
        /// leaving drop-down-list ones alone, and then presses the form's AcceptButton, which the
        /// form must have.
        /// </summary>
        private static Action<Form> ChooseFile(string path)
        {
            return form =>
            {
                foreach (Control control in form.Controls)
                {
                    var comboBox = control as ComboBox;
                    if (comboBox != null && comboBox.DropDownStyle == ComboBoxStyle.DropDown)
                    {
                        comboBox.Text = path;
                    }
                }
                form.AcceptButton.PerformClick();
            };
        }
    }
}
