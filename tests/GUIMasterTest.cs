/*
 * Base fixture: each test object deletes the saved settings files, Start builds and shows a fresh
 * GUIMaster with new modules, handlers append to Events, and menu items are found by their
 * resource name. Modal dialogs are answered by a WinForms timer, because ShowDialog runs its own
 * message loop on the test thread and only a timer tick can reach the dialog before the click
 * returns. Parallel runs are turned off because every test uses the same ini files in the
 * application folder and the same Application.OpenForms.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using calravia.GUIMaster;
using calravia.GUIMaster.Managers;
using calravia.GUIMaster.Utilities;
using CalraVia.BTValidityManagerWpf;
using CalraVia.GUI.DeviceSelector;
using CalraVia.GUI.PlantManager;
using CalraVia.GUI.Template.v2;
using CalraVia.GUI.UPNPSearcher;
using CalraVia.GUIMasterCommon;
using CalraVia.GUIMasterCommon.UI;
using CalraVia.SDC;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts GUIMaster as a host does, in the saved language en_US, and records the events that
    /// reach the host.
    /// </summary>
    public abstract class GUIMasterTest : IDisposable
    {
        protected readonly List<string> Events = new List<string>();
        protected ValidityManager ValidityManager;
        protected PlantManagerManager PlantManager;
        protected GUIMaster GuiMaster;
        /// <summary>
        /// Answers in the order in which the dialogs are expected to open; DialogTimer_Tick removes
        /// one for each dialog.
        /// </summary>
        private readonly Queue<Action<Form>> _answers = new Queue<Action<Form>>();
        /// <summary>
        /// Created once, on the first AnswerDialogs call, and it ticks on the UI thread even while
        /// a modal dialog runs its loop.
        /// </summary>
        private Timer _dialogTimer;

        protected GUIMasterTest()
        {
            // File.Delete does nothing when the file is missing; removing both files keeps one
            // test's saved language from reaching the next.
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "gui.ini"));
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "appconfig.ini"));
        }

        protected MainForm Form
        {
            get { return GuiMaster.GetGuiMasterForm(); }
        }

        protected void Start(GuiMasterVisualMode visualMode, MenuItems menuItems = MenuItems.ALL, bool textID = false)
        {
            AppController.ReleaseInstance();
            ValidityManager = new ValidityManager();
            // Two devices, which is why the select-all test expects two checked items.
            PlantManager = new PlantManagerManager("Device 1", "Device 2");
            // The attributes table supplies SoftwareFriendlyName; StartTests shows that passing
            // null here makes construction throw.
            GuiMaster = new GUIMaster(new BTThemeParser(), new Hashtable { { "SoftwareFriendlyName", "Test_App" } }, textID, true, menuItems,
                                      new SDCManager(), ValidityManager, visualMode, null, new UPNPSearcherManager(), PlantManager, new DeviceSelectorManager());
            GuiMaster.Show();
        }

        /// <summary>
        /// Formats the event name, a space and the parameter: a List&lt;bool&gt; of true, true
        /// gives "ExportDeviceRequested True,True", while a null parameter adds nothing and leaves
        /// "AddDeviceRequested " with its trailing space.
        /// </summary>
        protected GUICommandEventHandler Record(string eventName)
        {
            return (sender, param) =>
            {
                var flags = param as List<bool>;
                Events.Add(eventName + " " + (flags != null ? string.Join(",", flags) : param));
            };
        }

        protected ToolStripMenuItem MenuItem(string key)
        {
            // Items are named "mainForm.menu." plus the key; an unknown key gives null, and Click
            // then throws.
            return FindMenuItem(Form.MainMenuStrip.Items, "mainForm.menu." + key);
        }

        protected void Click(string key)
        {
            MenuItem(key).PerformClick();
        }

        /// <summary>
        /// Answers the modal dialogs that open next, one answer each and in order, as a user would;
        /// a dialog beyond them is recorded as unexpected and cancelled.
        /// </summary>
        protected void AnswerDialogs(params Action<Form>[] answers)
        {
            foreach (var answer in answers)
            {
                _answers.Enqueue(answer);
            }
            if (_dialogTimer == null)
            {
                _dialogTimer = new Timer { Interval = 200 };
                _dialogTimer.Tick += new EventHandler(DialogTimer_Tick);
                _dialogTimer.Start();
            }
        }

        protected static Action<Form> Press(DialogResult result)
        {
            // Setting DialogResult on a form shown with ShowDialog closes it and makes ShowDialog
            // return that result.
            return form => form.DialogResult = result;
        }

        /// <summary>
        /// xUnit runs it after each test, and LanguageTests also calls it in the middle of a test;
        /// GuiMaster is null when a test never called Start, and the main form is disposed after
        /// GUIMaster.
        /// </summary>
        public void Dispose()
        {
            if (_dialogTimer != null)
            {
                _dialogTimer.Dispose();
            }
            if (GuiMaster != null)
            {
                GuiMaster.Dispose();
                Form.Dispose();
            }
        }

        /// <summary>
        /// Any open form other than the main one is taken as the dialog; at most one is handled per
        /// tick, and any other waits for a later tick, checked every 200 ms.
        /// </summary>
        private void DialogTimer_Tick(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form != AppHelper.AppMainForm)
                {
                    if (_answers.Count == 0)
                    {
                        // An extra dialog is cancelled rather than left open, so the test cannot
                        // hang, and its title shows up in the failing Events assertion.
                        Events.Add("unexpected dialog " + form.Text);
                        form.DialogResult = DialogResult.Cancel;
                    }
                    else
                    {
                        _answers.Dequeue()(form);
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Searches depth-first through the drop-downs, skipping items that are not menu items,
        /// such as the language combo box; the first match wins.
        /// </summary>
        private static ToolStripMenuItem FindMenuItem(ToolStripItemCollection items, string name)
        {
            foreach (ToolStripItem item in items)
            {
                var menuItem = item as ToolStripMenuItem;
                if (menuItem == null)
                {
                    continue;
                }
                if (menuItem.Name == name)
                {
                    return menuItem;
                }
                var found = FindMenuItem(menuItem.DropDownItems, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
