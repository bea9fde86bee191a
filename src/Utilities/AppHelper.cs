using calravia.GUIMaster.Managers;

namespace calravia.GUIMaster.Utilities
{
    /// <summary>
    /// The application's single controller and main window, set by GenericUtilities.InitApplication.
    /// </summary>
    internal static class AppHelper
    {
        internal static AppController Controller;
        internal static MainForm AppMainForm;
    }
}
