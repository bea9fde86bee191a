// Stand-in for the CalraVia.GUIMasterCommon assembly: the types that GUIMaster shares with its
// host. Only the members that GUIMaster and the example use.
using System;
using System.Collections.Generic;
using CalraVia.Core.Exceptions;
using CalraVia.Core.ParametersManagement;
using CalraVia.Core.Resources;

namespace CalraVia.GUIMasterCommon
{
    public delegate void ErrorCollectedEventHandler(object sender, BTException exception);
    public delegate void GUIClosedEventHandler(object sender, bool isSaveRequested);
    public delegate bool GUILanguageChangedEventHandler(object sender, string languageCode);
    public delegate void GUICommandEventHandler(object sender, object param);
    public delegate void GUICommandEventWithCancelHandler(object sender, object param, out bool cancelled);
    public delegate void GUIModBasNodesVisibilityEventHandler(object sender, List<GenericTreeItem> nodes);
    public delegate bool GUIAskUserEventHandler(object param);

    public abstract class GUIMasterModule
    {
        private readonly AppAttributes _appAttributes = new AppAttributes();

        public abstract event ErrorCollectedEventHandler ErrorCollected;

        public AppAttributes AppAttributes
        {
            get { return _appAttributes; }
        }

        public abstract void ChangeLanguage(string languageCode, TxtResourceManager newMasterRes);
    }

    public class AppAttributes
    {
        public static string SoftwareFriendlyName;

        public DeviceInformationBase DeviceInformations;
    }

    /// <summary>
    /// The host derives its own device information from this class.
    /// </summary>
    public abstract class DeviceInformationBase
    {
    }

    [Flags]
    public enum ProjectStatus
    {
        APP_NEW = 1,
        APP_OPENED = 2,
        APP_MODIFIED = 4,
        APP_SAVED = 8
    }

    public enum GuiMasterVisualMode
    {
        GENERIC,
        ONLY_SDC,
        ONLY_PLANT
    }
}

namespace CalraVia.GUIMasterCommon.UI
{
    /// <summary>
    /// One flag per menu command that the host may show or hide.
    /// </summary>
    [Flags]
    public enum MenuItems : long
    {
        NEW_PROJECT = 1L << 0,
        OPEN_PROJECT = 1L << 1,
        SAVE_PROJECT = 1L << 2,
        SAVE_PROJECT_AS = 1L << 3,
        IMPORT = 1L << 4,
        PRINT_TO_FILE = 1L << 5,
        CSV_EXPORT = 1L << 6,
        UPLOAD = 1L << 7,
        DOWNLOAD = 1L << 8,
        UPDATE_FIRMWARE = 1L << 9,
        DEVICE_INFO = 1L << 10,
        CHANGE_DEVICE = 1L << 11,
        BEGIN_MONITORING = 1L << 12,
        STOP_MONITORING = 1L << 13,
        MODBUS_NODES = 1L << 14,
        TEST_SELECTION_AND_EXECUTION = 1L << 15,
        ACTIVATE_LOGS = 1L << 16,
        INITIAL_MENU_MATRICIAL = 1L << 17,
        CHECK_VERSION = 1L << 18,
        APP_INFO = 1L << 19,
        NEW_PLANT = 1L << 20,
        OPEN_PLANT = 1L << 21,
        SAVE_PLANT = 1L << 22,
        SAVE_PLANT_AS = 1L << 23,
        CONFIGURE_DEVICE = 1L << 24,
        ADD_DEVICE = 1L << 25,
        REMOVE_DEVICES = 1L << 26,
        EXPORT_DEVICE = 1L << 27,
        EXPORT_DEVICE_AS = 1L << 28,
        IMPORT_DEVICE = 1L << 29,
        SELECT_ALL = 1L << 30,
        SELECT_NONE = 1L << 31,
        ALL = -1L
    }
}
