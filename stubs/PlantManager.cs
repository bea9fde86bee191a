// Stand-in for the plant manager module (CalraVia.GUI.PlantManager assembly), whose real view is
// a WPF control: here a WinForms list of the devices that the host gives it.
using System.Windows.Forms;

namespace CalraVia.GUI.PlantManager
{
    public class PlantManagerManager
    {
        public readonly CheckedListBox _BTPlantManagerGUI = new CheckedListBox { CheckOnClick = true };

        public PlantManagerManager(params string[] devices)
        {
            _BTPlantManagerGUI.Items.AddRange(devices);
        }

        /// <summary>
        /// Checks every device when select is true, clears them all otherwise.
        /// </summary>
        public void SelectAll(bool select)
        {
            for (var i = 0; i < _BTPlantManagerGUI.Items.Count; i++)
            {
                _BTPlantManagerGUI.SetItemChecked(i, select);
            }
        }
    }
}

namespace CalraVia.GUI.PlantManager.GUI
{
    /// <summary>
    /// How many devices of the plant are selected.
    /// </summary>
    public enum DeviceSelectionMode
    {
        NONE,
        SINGLE,
        MULTIPLE
    }
}
