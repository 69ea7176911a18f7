using System.Windows.Forms;

namespace CPSim
{
    /// <summary>
    /// Dialog for the name and kind of a variable group
    /// </summary>
    public partial class GroupProperties : Form
    {
        /// <summary>
        /// Creates instance
        /// </summary>
        public GroupProperties()
        {
            InitializeComponent();
        }
    }
}
