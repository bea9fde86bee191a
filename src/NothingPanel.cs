using System.Drawing;
using System.Windows.Forms;

namespace calravia.GUIMaster
{
    /// <summary>
    /// The placeholder that fills the main panel while nothing is open.
    /// </summary>
    public class NothingPanel : Panel
    {
        /// <summary>
        /// Shows the image at path, centred.
        /// </summary>
        public void SetImage(string path)
        {
            BackgroundImage = Image.FromFile(path);
            BackgroundImageLayout = ImageLayout.Center;
        }
    }
}
