using System.Windows.Forms;
using CalroVex.CommonComponents.General;

namespace CalroVex.Utils
{
    /// <summary>
    /// A dialog that can be used to ask the user if they want to add a specific directory path to the list
    /// of places to search for usable modules.
    /// </summary>
    public partial class AskToAddDirectoryDialog : Form
    {
        /// <summary>
        /// The constructor
        /// </summary>
        public AskToAddDirectoryDialog()
        {
            // Centering runs after InitializeComponent so it uses the size loaded from resources.
            InitializeComponent();
            CenterToParent();
        }
    }
}
