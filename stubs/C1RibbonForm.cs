// Stand-in for the ComponentOne C1RibbonForm, written for this project: a plain Form with the
// visual-style and background-colour properties DataAnalysisConfig sets.
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Ribbon
{
    public enum VisualStyle
    {
        Metro
    }

    public class C1RibbonForm : Form
    {
        /// <summary>Theme of the form; kept, not drawn.</summary>
        public VisualStyle VisualStyleHolder { get; set; }

        /// <summary>Background colour of the form's client area.</summary>
        public Color BackgroundColor
        {
            get { return BackColor; }
            set { BackColor = value; }
        }
    }
}
