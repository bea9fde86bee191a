// Stand-ins for GUIMaster's modules, each a separate assembly of its own: the SDC editor
// (CalraVia.SDC), the validity manager (CalraVia.BTValidityManagerWpf), the UPnP device searcher
// (CalraVia.GUI.UPNPSearcher) and the device selector (CalraVia.GUI.DeviceSelector). The real
// views are WPF controls that talk to devices; here each is a plain WinForms label.
using System.Windows.Forms;

namespace CalraVia.SDC
{
    public class SDCManager
    {
        public readonly Control Sdc = new Label { Text = "SDC" };
    }
}

namespace CalraVia.BTValidityManagerWpf
{
    public class ValidityManager
    {
        public readonly Control BTValidityGUI = new Label { Text = "Validity manager" };
    }
}

namespace CalraVia.GUI.UPNPSearcher
{
    public class UPNPSearcherManager
    {
        public readonly Control UPNPSearcherUserControlGUI = new Label { Text = "UPnP searcher" };
    }
}

namespace CalraVia.GUI.DeviceSelector
{
    public class DeviceSelectorManager
    {
        public readonly Control DeviceSelectorGUI = new Label { Text = "Device selector" };
    }
}
