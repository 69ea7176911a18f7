/*
 * Main MDI window that ties a project to the simulated target. OpenProject reads the .dcp into a
 * VariableCollection, flattening struct members into dotted names with absolute addresses, and
 * fills the tree. StartSimulation hands every collected variable to a new TargetConnectionEngine
 * by name, and the engine field doubles as the started flag until StopSimulation clears it.
 * Variables created later, from expressions or watch lists, pass through Track so they join the
 * refreshed set. The advanced debugger lives only as long as the engine, and opening a project
 * stops any running simulation first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using CPDev.ConfigManager;
using CPDev.Public;
using CPDev.SADlg;
using CPSim.Class;
using CPSim.Classes;
using CPSim.Forms;
using CPSim.Trends;

namespace CPSim
{
    /// <summary>
    /// The program's MDI main window: opens a project, runs it on the target and hosts the watch
    /// lists, trends and the advanced debugger.
    /// </summary>
    public partial class Form1 : Form, IDebuggingHost, ICPDevAppMainWindow
    {
        /// <summary>
        /// Set by the constructor, so it refers to the most recently created window.
        /// </summary>
        public static Form1 CPSimForm;
        public ICPSim_Target VMCurrentTarget;
        /// <summary>
        /// The open project's variables, struct members included (null before a project is open).
        /// </summary>
        public VariableCollection Variables { get; private set; }

        /// <summary>
        /// Null until a project opens successfully; StartSimulation does nothing while it is null.
        /// </summary>
        private string projectPath;
        private string dcpPath;
        private VMTask task;
        /// <summary>
        /// Stays null when Create fails; GetVariable(string) then finds only known names.
        /// </summary>
        private STExpressionResolver resolver;
        /// <summary>
        /// Non-null from a successful Start until Stop, whether or not the target is paused.
        /// </summary>
        private TargetConnectionEngine engine;
        private bool paused;
        private GridWatchCollection watchLists = new GridWatchCollection();
        private AdvancedDebugForm debugForm;
        /// <summary>
        /// Static, so a restart after Stop does not register the channel and service again.
        /// </summary>
        private static bool remoteRegistered;

        public event ConnectedEvent OnConnected;
        public event DisconnectedEvent OnDisconnected;

        public Form1()
        {
            InitializeComponent();
            CPSimForm = this;
            VMCurrentTarget = new CPSimulation.CPTarget();
            GlobalDataSources.CurrentTarget = VMCurrentTarget;
        }

        /// <summary>
        /// Reads the project's variables (the .dcp beside the given .dcp or .xcp) into the tree;
        /// reports an error and returns false when it cannot be read.
        /// </summary>
        public bool OpenProject(string path)
        {
            // The engine holds the old project's variables by name, so it is stopped before they
            // are replaced.
            StopSimulation();
            try
            {
                // The .dcp beside the chosen file is always read, e.g. C:\p\plc.xcp gives
                // C:\p\plc.dcp.
                string dcp = Path.ChangeExtension(Path.GetFullPath(path), ".dcp");
                XmlDocument doc = new XmlDocument();
                doc.Load(dcp);
                XmlElement taskNode = doc.SelectSingleNode("/" + ConfigManager.ROM.gCPDevRootConst + "/TARGET/TASKS/TASK") as XmlElement;
                // A description without a TASK element gives a task with an empty name.
                task = new VMTask(taskNode == null ? "" : taskNode.GetAttribute("PName"), 0);
                VariableCollection vars = new VariableCollection();
                foreach (Variable v in DcpParser.GetVariables(dcp))
                {
                    AddVariable(vars, v);
                }
                // Variables and both paths are assigned only after every variable was read, so a
                // failed load leaves them as they were.
                Variables = vars;
                projectPath = path;
                dcpPath = dcp;
            }
            catch (Exception)
            {
                ReportMessage(new MessageNotifier(MessageNotifier.mnType.ERROR, string.Format("{0}: {1}", CPSimStrings.strErrorLoadingFile, path)));
                return false;
            }
            try
            {
                // A failure here is not fatal; the project opens without expression lookup.
                resolver = STExpressionResolver.Create(dcpPath);
            }
            catch
            {
                resolver = null;
            }
            Text = "CPSim - " + Path.GetFileName(dcpPath);
            treeView1.Nodes.Clear();
            // Only variables without a parent become root nodes; struct members appear beneath
            // them through CreateNode.
            foreach (Variable v in Variables.Globals.Values.Where(v => v.Parent == null))
            {
                treeView1.Nodes.Add(CreateNode(v));
            }
            SortTree(0);
            return true;
        }

        /// <summary>
        /// Gives the variable the task; a struct's members become its sub members with their own
        /// addresses, so watch lists can show them.
        /// </summary>
        private void AddVariable(VariableCollection vars, Variable v)
        {
            // Recursive, so nested structs nest their names and offsets: struct s at 100 with
            // member x at offset 4 gives s.x at 104, and a member y at offset 2 of x gives s.x.y
            // at 106.
            v.Task = task;
            vars.Add(v);
            VariableStruct s = v as VariableStruct;
            if (s != null)
            {
                foreach (Variable m in s.Members)
                {
                    // The name and address are rewritten before recursing, so the next level
                    // builds on the parent's final values.
                    m.Name = v.Name + "." + m.Name;
                    m.Address = v.Address + m.ParentOffset;
                    v.AddMember(m);
                    AddVariable(vars, m);
                }
            }
        }

        private TreeNode CreateNode(Variable v)
        {
            TreeNode node = new TreeNode(v.DisplayName + " : " + v.TypeName);
            node.Tag = v;
            if (v.SubMembers != null)
            {
                foreach (Variable m in v.SubMembers)
                {
                    node.Nodes.Add(CreateNode(m));
                }
            }
            return node;
        }

        /// <summary>
        /// Sorts the top nodes: 0 default, 1 by name, 2 by address.
        /// </summary>
        private void SortTree(int mode)
        {
            // Only the top-level nodes are reordered; child nodes keep their order.
            List<TreeNode> nodes = treeView1.Nodes.Cast<TreeNode>().ToList();
            nodes.Sort(new sortVariablesComparer(mode));
            treeView1.Nodes.Clear();
            treeView1.Nodes.AddRange(nodes.ToArray());
        }

        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The designer stores 0, 1 or 2 in Tag as a boxed int.
            SortTree(Convert.ToInt32(((ToolStripItem)sender).Tag));
        }

        private void treeView1_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // The dragged payload is the TreeNode itself, whose Tag holds its Variable.
            DoDragDrop(e.Item, DragDropEffects.Move);
        }

        public void ReportMessage(MessageNotifier notif)
        {
            // The message type is not used; each message simply replaces the status text.
            statusLabel.Text = notif.Text;
        }

        #region Simulation
        public void StartSimulation()
        {
            StartSimulation(0);
        }

        /// <summary>
        /// Resumes a paused simulation, or starts the open project; the mode is the engine's own.
        /// </summary>
        public void StartSimulation(byte mode)
        {
            // An existing engine means a simulation was started, so this only resumes it instead
            // of starting again.
            if (engine != null)
            {
                PauseSimulation(false);
                return;
            }
            if (projectPath == null)
                return;
            engine = new TargetConnectionEngine(ReportMessage, projectPath);
            foreach (Variable v in Variables.Values)
            {
                // Keyed by name, so a later variable with the same name replaces the earlier one.
                engine.CurrentData[v.Name] = v;
            }
            if (!engine.Start())
            {
                // Clearing the engine on failure lets the next call try again.
                engine = null;
                return;
            }
            paused = false;
            statusLabel.Text = "Running";
            RegisterRemoteServer();
            if (OnConnected != null)
                OnConnected();
        }

        public void PauseSimulation(bool pause)
        {
            if (engine == null)
                return;
            // The debugger is told as well so that its state follows the pause.
            VMCurrentTarget.Pause(pause);
            paused = pause;
            pauseToolStripMenuItem.Checked = pause;
            if (debugForm != null)
                debugForm.PauseToggled(pause);
        }

        public void StopSimulation()
        {
            if (engine == null)
                return;
            // The debugger is closed while the engine still runs and is recreated on demand.
            if (debugForm != null)
            {
                debugForm.ExitAdvancedDebugging();
                debugForm.Dispose();
                debugForm = null;
            }
            engine.Stop();
            engine = null;
            paused = false;
            pauseToolStripMenuItem.Checked = false;
            statusLabel.Text = "Stopped";
            if (OnDisconnected != null)
                OnDisconnected();
        }

        public bool TargetRunning()
        {
            // A paused simulation counts as not running.
            return engine != null && !paused;
        }

        /// <summary>
        /// Registers DataSourceServer once, on a TCP channel that listens on this machine only.
        /// </summary>
        private void RegisterRemoteServer()
        {
            if (remoteRegistered)
                return;
            try
            {
                IDictionary props = new Hashtable();
                props["port"] = ConfigManager.DefaultUsr.ReadConfigInt("CPSim.Remote.Port", 8090);
                // Binding to the loopback address accepts connections from this machine only.
                props["bindTo"] = "127.0.0.1";
                ChannelServices.RegisterChannel(new TcpChannel(props, null, null), false);
                // Singleton mode serves every client from one DataSourceServer instance under the
                // configured name.
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(DataSourceServer),
                    ConfigManager.DefaultUsr.ReadConfigString("CPSim.Remote.Name", "CPSimTarget"), WellKnownObjectMode.Singleton);
                remoteRegistered = true;
            }
            catch (Exception ex)
            {
                // remoteRegistered stays false, so the next successful start tries again.
                ReportMessage(new MessageNotifier(MessageNotifier.mnType.ERROR, ex.Message));
            }
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Short-circuit: the simulation starts only when the project opened.
            if (openFileDialog1.ShowDialog() == DialogResult.OK && OpenProject(openFileDialog1.FileName))
                StartSimulation();
        }

        private void startToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StartSimulation();
        }

        private void pauseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PauseSimulation(!paused);
        }

        private void stopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StopSimulation();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region IDebuggingHost
        public Variable GetVariable(uint address)
        {
            return Variables == null ? null : Variables.FindByAddress(address);
        }

        /// <summary>
        /// A project variable by name, else an expression such as s.x or arr[2] as a new variable
        /// of that address and type, refreshed with the others; null when neither.
        /// </summary>
        public Variable GetVariable(string name)
        {
            if (Variables == null)
                return null;
            Variable v = Variables.FindByName(name);
            // Known names win; the resolver is asked only for names not in the project.
            if (v != null || resolver == null)
                return v;
            try
            {
                // A resolver exception means the text is not a valid expression, which gives null.
                v = new Variable(name, resolver.GetExpressionType(name), resolver.GetExpressionAddress(name));
            }
            catch
            {
                return null;
            }
            // Adding it to Variables lets the next lookup of the same text find it by name instead
            // of resolving again.
            Track(v);
            return v;
        }

        /// <summary>
        /// Gives a variable made outside the project the task and refreshes it with the others.
        /// </summary>
        private void Track(Variable v)
        {
            v.Task = task;
            Variables.Add(v);
            // Without an engine the variable is handed over at the next start by the loop over
            // Variables.
            if (engine != null)
                engine.CurrentData[v.Name] = v;
        }

        public IEnumerable<Variable> GetVariables(string pattern)
        {
            // A whole-name, case-insensitive wildcard: * matches any run and ? one character, e.g.
            // t?mp* matches Temp_1 and TAMP, and * matches every name.
            Regex re = new Regex("^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase);
            return Variables == null ? new List<Variable>() : Variables.Values.Where(v => re.IsMatch(v.Name)).ToList();
        }

        public uint GetCurrentDataOffset()
        {
            // Zero while no advanced debugger is open.
            return debugForm == null ? 0 : debugForm.CurrentDataOffset;
        }
        #endregion

        #region ICPDevAppMainWindow
        public void AddItemToToolStrip(ToolStripItem item)
        {
            // Under Mono adding to another strip leaves the item in its old one as well.
            if (item.Owner != null)
                item.Owner.Items.Remove(item);
            toolStrip1.Items.Add(item);
            // Shown when it gets an item and hidden again once its last item is removed.
            toolStrip1.Visible = true;
        }

        public void RemoveItemFromToolStrip(ToolStripItem item)
        {
            toolStrip1.Items.Remove(item);
            toolStrip1.Visible = toolStrip1.Items.Count > 0;
        }
        #endregion

        #region Windows
        private void ShowWatchList(GridWatch gw)
        {
            // Edits reach the target only while an engine exists; otherwise they are dropped.
            gw.VariableValueModified += v => { if (engine != null) engine.SetCurrentTargetValue(v); };
            gw.GridWatchRequested += v =>
            {
                // A struct opens a further watch list of its members, which gets the same handlers
                // through the recursive call.
                GridWatch members = new GridWatch(v.Name, this);
                if (v.SubMembers != null)
                    foreach (Variable m in v.SubMembers)
                        members.listvars.Add(m);
                ShowWatchList(members);
            };
            gw.listvars.ListChanged += (s, e) =>
            {
                // A null Task marks a variable not yet tracked, since AddVariable and Track both
                // set it; project variables are therefore not added twice.
                if (e.ListChangedType == ListChangedType.ItemAdded && gw.listvars[e.NewIndex].Task == null && Variables != null)
                    Track(gw.listvars[e.NewIndex]);
            };
            // Closed lists are removed, so the count used for new names covers open lists only and
            // a name can repeat.
            gw.FormClosed += (s, e) => watchLists.Remove(gw);
            watchLists.Add(gw);
            ShowChild(gw);
            gw.AdjustSize();
        }

        private void ShowChild(Form f)
        {
            f.MdiParent = this;
            f.Show();
        }

        private void newWatchListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowWatchList(new GridWatch("Watch " + (watchLists.Count + 1), this));
        }

        private void newTrendToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowChild(new TrendWindow(Trend4.CreateTrend()));
        }

        private void newXYTrendToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowChild(new TrendWindow(TrendXY.CreateTrend()));
        }

        private void advancedDebuggingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dcpPath == null)
                return;
            // One debugger is reused until StopSimulation disposes of it and clears the field.
            if (debugForm == null)
            {
                debugForm = new AdvancedDebugForm(VMCurrentTarget, dcpPath, this);
                debugForm.MdiParent = this;
            }
            debugForm.Show();
        }
        #endregion
    }
}
