using System;
using System.Linq;
using System.Windows.Forms;

namespace CPSim
{
    /// <summary>
    /// Dialog for adding a variable to a watch list, by identifier or by address and type
    /// </summary>
    public partial class FrmAddVariable : Form
    {
        private IDebuggingHost debuggingHost;

        /// <summary>
        /// Creates instance
        /// </summary>
        /// <param name="host">Debugging host whose variable names are suggested</param>
        public FrmAddVariable(IDebuggingHost host)
        {
            InitializeComponent();
            debuggingHost = host;
            txtIdentifier.Values = host.GetVariables("*").Select(v => v.Name);
        }

        /// <summary>
        /// The host's variable for the identifier (a name or an expression), else a new variable
        /// from address and type, else null
        /// </summary>
        public Variable Variable
        {
            get
            {
                string name = txtIdentifier.Text.Trim();
                if (name.Length == 0)
                    return null;
                Variable var = debuggingHost.GetVariable(name);
                if (var != null)
                    return var;
                uint address;
                ProcDCP.CPType type = ProcDCP.CPType.Parse(cbVariableType.Text);
                if (!uint.TryParse(txtAddress.Text, out address) || type == ProcDCP.CPTypes.Undefined)
                    return null;
                return new Variable(name, type, address);
            }
        }
    }
}
