/*
 * Owns the status-strip items: the project status text, the file name, a validity icon with text,
 * a marquee bar and a progress bar, all added to MainForm.StatusStrip on construction. It
 * remembers the last status flags and validity so that SetLanguageId can rebuild their texts in a
 * new language. The status text lists one resource text for each ProjectStatus value whose bits
 * are all set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using calravia.GUIMaster.Utilities;
using CalraVia.GUIMasterCommon;

namespace calravia.GUIMaster.Managers
{
    /// <summary>
    /// Shows the project's status, file name and validity and the progress of long operations on
    /// the main window's status strip.
    /// </summary>
    internal class StatusBarManager
    {
        private readonly ToolStripStatusLabel _statusLabel = new ToolStripStatusLabel();
        /// <summary>
        /// Spring makes the file name take the free width between the status and validity labels.
        /// </summary>
        private readonly ToolStripStatusLabel _fileNameLabel = new ToolStripStatusLabel { Spring = true, TextAlign = ContentAlignment.MiddleLeft };
        private readonly ToolStripStatusLabel _validityLabel = new ToolStripStatusLabel();
        private readonly ToolStripProgressBar _rotatingBar = new ToolStripProgressBar { Style = ProgressBarStyle.Marquee, Visible = false };
        private readonly ToolStripProgressBar _progressBar = new ToolStripProgressBar { Visible = false };
        private ProjectStatus _projectStatus;
        /// <summary>
        /// Null until the first validity report, so SetLanguageId shows no icon before one has been
        /// given.
        /// </summary>
        private bool? _isProjectValid;

        internal StatusBarManager(MainForm mainForm)
        {
            mainForm.StatusStrip.Items.AddRange(new ToolStripItem[] { _statusLabel, _fileNameLabel, _validityLabel, _rotatingBar, _progressBar });
        }

        /// <summary>
        /// A status of 0 leaves the status text as it is; a null fileName leaves the file name.
        /// </summary>
        internal void UpdateStatusBar(ProjectStatus status, string fileName)
        {
            // Zero keeps the previous flags and text.
            if (status != 0)
            {
                _projectStatus = status;
                _statusLabel.Text = GetStatusText();
            }
            if (fileName != null)
            {
                _fileNameLabel.Text = fileName;
            }
        }

        internal void UpdateValidityIcon(bool isProjectValid)
        {
            _isProjectValid = isProjectValid;
            // ToBitmap makes a new bitmap on each call.
            _validityLabel.Image = (isProjectValid ? SystemIcons.Information : SystemIcons.Error).ToBitmap();
            _validityLabel.Text = GenericUtilities.GetString(isProjectValid ? "statusBar.projectValid" : "statusBar.projectNotValid");
        }

        internal void StartRotatingBar()
        {
            _rotatingBar.Visible = true;
        }

        internal void StopRotatingBar()
        {
            _rotatingBar.Visible = false;
        }

        internal void StartProgressWait(int max)
        {
            // Maximum is set before Value. Values given to ReportProgress must lie between 0 and
            // this maximum, or the progress bar throws.
            _progressBar.Maximum = max;
            _progressBar.Value = 0;
            _progressBar.Visible = true;
        }

        internal void ReportProgress(int value)
        {
            _progressBar.Value = value;
        }

        internal void StopProgressWait()
        {
            _progressBar.Visible = false;
        }

        /// <summary>
        /// Re-reads the texts after a change of language.
        /// </summary>
        internal void SetLanguageId()
        {
            _statusLabel.Text = GetStatusText();
            if (_isProjectValid.HasValue)
            {
                UpdateValidityIcon(_isProjectValid.Value);
            }
        }

        private string GetStatusText()
        {
            var texts = new List<string>();
            // A value matches when all of its bits are set, so a combined member also matches when
            // its parts are present. Example: APP_NEW | APP_MODIFIED gives the texts of
            // statusBar.APP_NEW and statusBar.APP_MODIFIED, in enum order, joined by ", ".
            foreach (ProjectStatus status in Enum.GetValues(typeof(ProjectStatus)))
            {
                if ((_projectStatus & status) == status)
                {
                    texts.Add(GenericUtilities.GetString("statusBar." + status));
                }
            }
            return string.Join(", ", texts.ToArray());
        }
    }
}
