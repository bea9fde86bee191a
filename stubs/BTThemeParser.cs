// Stand-in for the theme parser of the CalraVia.GUI.Template.v2 assembly: of the theme it keeps
// only the reading direction.
using System.Windows.Forms;

namespace CalraVia.GUI.Template.v2
{
    public class BTThemeParser
    {
        public bool RightToLeft { get; set; }

        /// <summary>
        /// Lays the control out right-to-left while RightToLeft is true, left-to-right otherwise;
        /// a form mirrors its layout too.
        /// </summary>
        public void ApplyTheme(Control control)
        {
            control.RightToLeft = RightToLeft ? System.Windows.Forms.RightToLeft.Yes : System.Windows.Forms.RightToLeft.No;
            var form = control as Form;
            if (form != null)
            {
                form.RightToLeftLayout = RightToLeft;
            }
        }
    }
}
