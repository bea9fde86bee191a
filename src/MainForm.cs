/*
 * Main window of GUIMaster, with its menu bar and panels built in code. Each command item carries
 * its MenuItems flag in Tag and is recorded in _commands, and in _projectCommands when it needs an
 * open project. A click forwards to AppHelper.Controller, read at click time. The controller then
 * drives visibility by flags, enabling by placeholder, monitoring and device-selection state, and
 * panel content, where WPF views are wrapped in an ElementHost. Item Names are resource keys:
 * SetLanguageId turns them into texts on load and after each language change, with a flag that
 * keeps its own combo update from counting as a user choice. Closing asks the controller first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using calravia.GUIMaster.Utilities;
using CalraVia.GUI.PlantManager.GUI;
using CalraVia.GUIMasterCommon;
using CalraVia.GUIMasterCommon.UI;

namespace calravia.GUIMaster
{
    /// <summary>
    /// The main window. Its menu calls the controller's commands; its panels hold the modules'
    /// views: the main one, the searcher and selector at the sides and the validator at the bottom.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Width of a pinned side panel; CollapsedPanelWidth is the narrow strip left when it is
        /// unpinned.
        /// </summary>
        private const int SidePanelWidth = 200;
        private const int CollapsedPanelWidth = 24;

        /// <summary>
        /// Internal so that StatusBarManager can add its labels and progress bars to it.
        /// </summary>
        internal readonly StatusStrip StatusStrip = new StatusStrip();
        private readonly MenuStrip _menuStrip = new MenuStrip();
        /// <summary>
        /// DropDownList lets the user pick only one of the listed cultures, never type a code.
        /// </summary>
        private readonly ToolStripComboBox _languageCombo = new ToolStripComboBox { Width = 180, Alignment = ToolStripItemAlignment.Right, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly Panel _mainPanel = new Panel { Dock = DockStyle.Fill };
        /// <summary>
        /// The module panels stay hidden until SetPanelContent puts a view in them.
        /// </summary>
        private readonly Panel _searcherPanel = new Panel { Dock = DockStyle.Left, Visible = false };
        private readonly Panel _selectorPanel = new Panel { Dock = DockStyle.Right, Visible = false };
        private readonly Panel _validatorPanel = new Panel { Dock = DockStyle.Bottom, Height = 100, Visible = false };
        /// <summary>
        /// Every item made by AddCommand is in _commands. Only those created with needsProject are
        /// also in _projectCommands.
        /// </summary>
        private readonly List<ToolStripMenuItem> _commands = new List<ToolStripMenuItem>();
        private readonly List<ToolStripMenuItem> _projectCommands = new List<ToolStripMenuItem>();
        private readonly ToolStripMenuItem _plantMenu;
        private readonly ToolStripMenuItem _download;
        private readonly ToolStripMenuItem _beginMonitoring;
        private readonly ToolStripMenuItem _stopMonitoring;
        private readonly ToolStripMenuItem _configureDevice;
        private readonly ToolStripMenuItem _removeDevices;
        private readonly ToolStripMenuItem _exportDevice;
        private readonly ToolStripMenuItem _exportDeviceAs;
        /// <summary>
        /// True only while SetLanguageId selects the combo item itself.
        /// </summary>
        private bool _isLanguageComboUpdating;

        public MainForm()
        {
            // Names hold resource keys. Text stays empty until SetTexts reads the keys on load.
            var file = AddMenu("mainForm.menu.file");
            AddCommand(file, "mainForm.menu.newProject", MenuItems.NEW_PROJECT, false, () => AppHelper.Controller.NewProject());
            AddCommand(file, "mainForm.menu.openProject", MenuItems.OPEN_PROJECT, false, () => AppHelper.Controller.OpenProject());
            AddCommand(file, "mainForm.menu.saveProject", MenuItems.SAVE_PROJECT, true, () => AppHelper.Controller.SaveProject(false));
            AddCommand(file, "mainForm.menu.saveProjectAs", MenuItems.SAVE_PROJECT_AS, true, () => AppHelper.Controller.SaveProject(true));
            AddCommand(file, "mainForm.menu.import", MenuItems.IMPORT, true, () => AppHelper.Controller.Import());
            AddCommand(file, "mainForm.menu.printToFile", MenuItems.PRINT_TO_FILE, true, () => AppHelper.Controller.PrintToFile());
            AddCommand(file, "mainForm.menu.csvExport", MenuItems.CSV_EXPORT, true, () => AppHelper.Controller.DoCSVExport());
            // Exit is added by hand, so it has no MenuItems tag and is not in _commands:
            // visibility flags and the placeholder state never hide or disable it. Close still
            // passes through OnFormClosing.
            var exit = new ToolStripMenuItem { Name = "mainForm.menu.exit" };
            exit.Click += delegate { Close(); };
            file.DropDownItems.Add(exit);

            var device = AddMenu("mainForm.menu.device");
            AddCommand(device, "mainForm.menu.upload", MenuItems.UPLOAD, true, () => AppHelper.Controller.DoUpload());
            _download = AddCommand(device, "mainForm.menu.download", MenuItems.DOWNLOAD, true, () => AppHelper.Controller.DoDownload());
            AddCommand(device, "mainForm.menu.updateFirmware", MenuItems.UPDATE_FIRMWARE, true, () => AppHelper.Controller.DoUpdateFirmware());
            AddCommand(device, "mainForm.menu.deviceInfo", MenuItems.DEVICE_INFO, true, () => AppHelper.Controller.DoRequestDeviceInfo());
            AddCommand(device, "mainForm.menu.changeDevice", MenuItems.CHANGE_DEVICE, false, () => AppHelper.Controller.ChangeDevice());
            _beginMonitoring = AddCommand(device, "mainForm.menu.beginMonitoring", MenuItems.BEGIN_MONITORING, false, () => AppHelper.Controller.BeginMonitoring());
            _stopMonitoring = AddCommand(device, "mainForm.menu.stopMonitoring", MenuItems.STOP_MONITORING, false, () => AppHelper.Controller.StopMonitoring());
            AddCommand(device, "mainForm.menu.modBusNodes", MenuItems.MODBUS_NODES, true, () => AppHelper.Controller.ShowModBasNodes());
            AddCommand(device, "mainForm.menu.testSelection", MenuItems.TEST_SELECTION_AND_EXECUTION, true, () => AppHelper.Controller.DoTestSelectionAndExecution());
            // Declared before the call so the lambda can capture the variable and read the item
            // when clicked, after it has been assigned.
            ToolStripMenuItem logs = null;
            logs = AddCommand(device, "mainForm.menu.activateLogs", MenuItems.ACTIVATE_LOGS, false, () => AppHelper.Controller.DoActivateLogs(logs.Checked));
            // CheckOnClick toggles Checked before Click is raised, so DoActivateLogs gets the
            // state the user just chose.
            logs.CheckOnClick = true;
            AddCommand(device, "mainForm.menu.initialMenuMatricial", MenuItems.INITIAL_MENU_MATRICIAL, false, () => AppHelper.Controller.CallInitialMenuMatricial());

            // Kept in a field so HidePlantManagerMenu can hide the whole menu.
            _plantMenu = AddMenu("mainForm.menu.plant");
            AddCommand(_plantMenu, "mainForm.menu.newPlant", MenuItems.NEW_PLANT, false, () => AppHelper.Controller.NewPlant());
            AddCommand(_plantMenu, "mainForm.menu.openPlant", MenuItems.OPEN_PLANT, false, () => AppHelper.Controller.OpenPlant());
            AddCommand(_plantMenu, "mainForm.menu.savePlant", MenuItems.SAVE_PLANT, false, () => AppHelper.Controller.SavePlant(false));
            AddCommand(_plantMenu, "mainForm.menu.savePlantAs", MenuItems.SAVE_PLANT_AS, false, () => AppHelper.Controller.SavePlant(true));
            _configureDevice = AddCommand(_plantMenu, "mainForm.menu.configureDevice", MenuItems.CONFIGURE_DEVICE, false, () => AppHelper.Controller.ConfigureDevice());
            AddCommand(_plantMenu, "mainForm.menu.addDevice", MenuItems.ADD_DEVICE, false, () => AppHelper.Controller.AddDevice());
            _removeDevices = AddCommand(_plantMenu, "mainForm.menu.removeDevices", MenuItems.REMOVE_DEVICES, false, () => AppHelper.Controller.RemoveDevices());
            _exportDevice = AddCommand(_plantMenu, "mainForm.menu.exportDevice", MenuItems.EXPORT_DEVICE, false, () => AppHelper.Controller.ExportDevice(true, false));
            _exportDeviceAs = AddCommand(_plantMenu, "mainForm.menu.exportDeviceAs", MenuItems.EXPORT_DEVICE_AS, false, () => AppHelper.Controller.ExportDevice(true, true));
            AddCommand(_plantMenu, "mainForm.menu.importDevice", MenuItems.IMPORT_DEVICE, false, () => AppHelper.Controller.ImportDevice());
            AddCommand(_plantMenu, "mainForm.menu.selectAll", MenuItems.SELECT_ALL, false, () => AppHelper.Controller.PMSelectAll(true));
            AddCommand(_plantMenu, "mainForm.menu.selectNone", MenuItems.SELECT_NONE, false, () => AppHelper.Controller.PMSelectAll(false));

            var help = AddMenu("mainForm.menu.help");
            AddCommand(help, "mainForm.menu.checkVersion", MenuItems.CHECK_VERSION, false, () => AppHelper.Controller.CheckVersion());
            AddCommand(help, "mainForm.menu.appInfo", MenuItems.APP_INFO, false, () => AppHelper.Controller.ShowAppInfo());

            // NativeName shows each language in its own script. A Hashtable does not define an
            // enumeration order, so the combo's order is not that of the table's initializer.
            _languageCombo.ComboBox.DisplayMember = "NativeName";
            foreach (CultureInfo culture in GenericUtilities.CultureHT.Values)
            {
                _languageCombo.Items.Add(culture);
            }
            _languageCombo.SelectedIndexChanged += new EventHandler(LanguageCombo_SelectedIndexChanged);
            _menuStrip.Items.Add(_languageCombo);

            MainMenuStrip = _menuStrip;
            // Docking is laid out from the last control in the collection to the first. So the
            // menu strip takes the top, the status strip and validator the bottom, the searcher
            // and selector the sides, and _mainPanel, first, fills what is left.
            Controls.AddRange(new Control[] { _mainPanel, _searcherPanel, _selectorPanel, _validatorPanel, StatusStrip, _menuStrip });
            Width = 1000;
            Height = 700;
        }

        /// <summary>
        /// A command is visible when its own flag is in menuItems. Example: NEW_PROJECT |
        /// OPEN_PROJECT shows those two and hides every other command, plant commands included.
        /// </summary>
        public void SetMenuItemVisibility(MenuItems menuItems)
        {
            foreach (var command in _commands)
            {
                command.Visible = (menuItems & (MenuItems)command.Tag) != 0;
            }
        }

        /// <summary>
        /// Hides the plant menu, or shows it with the items that menuItems sets.
        /// </summary>
        public void HidePlantManagerMenu(MenuItems menuItems, bool hide)
        {
            // Showing the plant menu also applies menuItems to every command, not just the plant
            // ones.
            _plantMenu.Visible = !hide;
            if (!hide)
            {
                SetMenuItemVisibility(menuItems);
            }
        }

        /// <summary>
        /// While the placeholder shows, the commands that act on a project or a device are
        /// disabled; otherwise Begin and Stop monitoring follow whether monitoring runs.
        /// </summary>
        public void SetCommandStatus(bool nothingPanelVisible, bool monitoringStarted)
        {
            // Example: with the placeholder shown, every project command and both monitoring items
            // are disabled. With a project open and monitoring running, Begin is disabled and Stop
            // enabled.
            foreach (var command in _projectCommands)
            {
                command.Enabled = !nothingPanelVisible;
            }
            _beginMonitoring.Enabled = !nothingPanelVisible && !monitoringStarted;
            _stopMonitoring.Enabled = !nothingPanelVisible && monitoringStarted;
        }

        public void EnableDownlaod(bool enable)
        {
            _download.Enabled = enable;
        }

        /// <summary>
        /// Configure needs exactly one selected device; Remove and Export need one or more.
        /// </summary>
        public void EnablePlantMenu(DeviceSelectionMode deviceSelectionMode)
        {
            // Example: MULTIPLE enables Remove and both Export items but not Configure; NONE
            // disables all four.
            var isAnySelected = deviceSelectionMode != DeviceSelectionMode.NONE;
            _configureDevice.Enabled = deviceSelectionMode == DeviceSelectionMode.SINGLE;
            _removeDevices.Enabled = isAnySelected;
            _exportDevice.Enabled = isAnySelected;
            _exportDeviceAs.Enabled = isAnySelected;
        }

        public void AddWindowsFormControlToMainPanel(Control control)
        {
            // Same path as AddWpfControlToMainPanel: any earlier content of the main panel is
            // replaced.
            SetPanelContent(_mainPanel, control);
        }

        /// <summary>
        /// Takes a WPF control, hosted in an ElementHost, or a WinForms control as it is.
        /// </summary>
        public void AddWpfControlToMainPanel(object view)
        {
            SetPanelContent(_mainPanel, view);
        }

        public void AddSearcher(object view)
        {
            SetPanelContent(_searcherPanel, view);
        }

        public void AddSelector(object view)
        {
            SetPanelContent(_selectorPanel, view);
        }

        public void AddValidator(object view)
        {
            SetPanelContent(_validatorPanel, view);
        }

        public void PinSearcher(bool pin)
        {
            // Unpinned, the panel keeps a 24-pixel strip; pinned, it is 200 pixels wide.
            _searcherPanel.Width = pin ? SidePanelWidth : CollapsedPanelWidth;
        }

        public void PinSelector(bool pin)
        {
            _selectorPanel.Width = pin ? SidePanelWidth : CollapsedPanelWidth;
        }

        public void SetValidatorVisibility(bool visible)
        {
            _validatorPanel.Visible = visible;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Texts are set before base.OnLoad raises Load, and the controller sets the initial
            // enabled state of the commands.
            SetLanguageId();
            AppHelper.Controller.SetCommandStatus();
            base.OnLoad(e);
        }

        /// <summary>
        /// Closing goes through the controller, which may cancel it.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Exit returns false to keep the window open.
            e.Cancel = !AppHelper.Controller.Exit(true);
            base.OnFormClosing(e);
        }

        private ToolStripMenuItem AddMenu(string key)
        {
            var menu = new ToolStripMenuItem { Name = key };
            _menuStrip.Items.Add(menu);
            return menu;
        }

        /// <summary>
        /// Tag holds the flag that SetMenuItemVisibility casts back to MenuItems. The returned item
        /// lets callers keep the ones they enable later.
        /// </summary>
        private ToolStripMenuItem AddCommand(ToolStripMenuItem menu, string key, MenuItems menuItem, bool needsProject, Action command)
        {
            var item = new ToolStripMenuItem { Name = key, Tag = menuItem };
            item.Click += delegate { command(); };
            menu.DropDownItems.Add(item);
            _commands.Add(item);
            if (needsProject)
            {
                _projectCommands.Add(item);
            }
            return item;
        }

        /// <summary>
        /// Replaces whatever the panel held and shows the panel, so adding a view makes its panel
        /// visible.
        /// </summary>
        private static void SetPanelContent(Panel panel, object view)
        {
            // A WinForms control is used as it is; anything else goes to HostWpfControl.
            var control = view as Control ?? HostWpfControl(view);
            control.Dock = DockStyle.Fill;
            panel.Controls.Clear();
            panel.Controls.Add(control);
            panel.Visible = true;
        }

        /// <summary>
        /// The only method that names WPF types: Mono, which has no WPF, compiles it only when a
        /// WPF view comes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Control HostWpfControl(object view)
        {
            // The cast throws when view is neither a Control nor a UIElement.
            return new ElementHost { Child = (System.Windows.UIElement)view };
        }

        private void LanguageCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores the change SetLanguageId makes itself, so only a user's pick asks for
            // confirmation.
            if (_isLanguageComboUpdating)
            {
                return;
            }
            // Name is the hyphen form, for example "it-IT".
            var languageCode = ((CultureInfo)_languageCombo.SelectedItem).Name;
            if (AppHelper.Controller.UserConfirmLanguageChange(languageCode))
            {
                AppHelper.Controller.SetLanguage(languageCode, this);
            }
            // Runs whether or not the change was confirmed: after a refusal it puts the combo back
            // on the current language.
            SetLanguageId();
        }

        /// <summary>
        /// Reads every text again in the current language and shows that language in the combo.
        /// </summary>
        private void SetLanguageId()
        {
            // The window title is the friendly name with underscores shown as spaces, so
            // "Device_Configurator" becomes "Device Configurator".
            Text = AppAttributes.SoftwareFriendlyName.Replace('_', ' ');
            SetTexts(_menuStrip.Items);
            _isLanguageComboUpdating = true;
            // AppLanguage is stored with an underscore, so "it_IT" is looked up as "it-IT". A code
            // missing from CultureHT gives null and leaves nothing selected.
            _languageCombo.SelectedItem = GenericUtilities.GetCulture(GenericUtilities.AppLanguage.Replace('_', '-'));
            _isLanguageComboUpdating = false;
        }

        /// <summary>
        /// Recurses into submenus. Items that are not menu items, such as the language combo, keep
        /// their content.
        /// </summary>
        private static void SetTexts(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                var menuItem = item as ToolStripMenuItem;
                if (menuItem != null)
                {
                    menuItem.Text = GenericUtilities.GetString(menuItem.Name);
                    SetTexts(menuItem.DropDownItems);
                }
            }
        }
    }
}
