/*
 * Borderless, topmost splash window centred on screen, set up entirely by InitializeComponent.
 */
using System.Windows.Forms;

namespace EgBoot
{
    public partial class EgCoreSplash : Form
    {
        public EgCoreSplash()
        {
            InitializeComponent();
        }
    }
}
