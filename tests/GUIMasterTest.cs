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
        protected readonly ValidityManager ValidityManager = new ValidityManager();
        protected readonly PlantManagerManager PlantManager = new PlantManagerManager("Device 1", "Device 2");
        protected GUIMaster GuiMaster;

        protected GUIMasterTest()
        {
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
            GuiMaster = new GUIMaster(new BTThemeParser(), new Hashtable { { "SoftwareFriendlyName", "Test_App" } }, textID, true, menuItems,
                                      new SDCManager(), ValidityManager, visualMode, null, new UPNPSearcherManager(), PlantManager, new DeviceSelectorManager());
            GuiMaster.Show();
        }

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
            return FindMenuItem(Form.MainMenuStrip.Items, "mainForm.menu." + key);
        }

        protected void Click(string key)
        {
            MenuItem(key).PerformClick();
        }

        /// <summary>
        /// Answers the modal dialogs that open next, one answer each and in order, as a user would.
        /// </summary>
        protected static void AnswerDialogs(params Action<Form>[] answers)
        {
            var pending = new Queue<Action<Form>>(answers);
            var timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form != AppHelper.AppMainForm)
                    {
                        timer.Enabled = false;
                        pending.Dequeue()(form);
                        timer.Enabled = pending.Count > 0;
                        return;
                    }
                }
            };
            timer.Start();
        }

        protected static Action<Form> Press(DialogResult result)
        {
            return form => form.DialogResult = result;
        }

        public void Dispose()
        {
            if (GuiMaster != null)
            {
                GuiMaster.Dispose();
                Form.Dispose();
            }
        }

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
