/*
 * Drives a debugging session against a simulated or hardware target and shows its state in a
 * register panel, stack lists, a memory hex view and companion windows for code, automatic
 * variables and task state. Once the form is shown it loads the DCP XML, fills the task selector
 * and subscribes to the target's pre-command, breakpoint, cycle-start, cycle-end and stopped
 * events. Those callbacks refresh the shared registers snapshot and decide, through CheckStep and
 * the current StepDebugMode, whether to pause. Toolbar buttons and keys change the step mode
 * through StepDebug and resume through PauseExecution. Closing for any reason other than the user
 * asks advancedDebugingWillEnd, then clears breakpoints, unsubscribes and gives the toolbar items
 * back.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Threading;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

using CPDev.Public;
using ProcDCP;
using CPSim.Class;
using CPDev.ConfigManager;

namespace CPSim
{
	public partial class AdvancedDebugForm : Form
	{
		/// <summary>
		/// Same object as vmTarget, cast with as, so it is null when the target does not implement
		/// the debugging interface.
		/// </summary>
		private ICPSim_DebuggingTarget vmDebuggingTarget;
		private ICPSim_Target vmTarget;
		private string taskName;
		/// <summary>
		/// Start address of the memory tab; set from numMemoryAddress, and the view reads
		/// memoryDisplaySize bytes from there.
		/// </summary>
		private uint memoryDisplayAddress;
		private uint memoryDisplaySize = 256;
		private IDebuggingHost debuggingHostForm;
		private VMASMEditor editorVMASM;
		private GridWatch autoGridWindow;
		private string dcpFileName;
		private XmlDocument dcpXmlDocument;
		/// <summary>
		/// Snapshot refreshed in each target callback; it is null until the first callback arrives,
		/// so readers before then throw.
		/// </summary>
		private VMRegisters registers;
		private DebugInfoUtils debugInfoUtils = new DebugInfoUtils();
		/// <summary>
		/// Last mode sent through StepDebug; callbacks test and clear single bits of it with &amp;
		/// and &amp;= ~.
		/// </summary>
		private StepDebugMode debugMode = StepDebugMode.None;
		private uint targetDebugMode;
		private uint currentCallLevel;
		/// <summary>
		/// Keys are breakpoint addresses; the value is true for breakpoints toggled in the editor
		/// and false for addresses recorded by OnBreakpoint.
		/// </summary>
		private Dictionary<uint, bool> breakpointList = new Dictionary<uint, bool>();
		/// <summary>
		/// Highest data offset register value seen in any callback; LoadDCP sets it back to zero.
		/// </summary>
		private uint maxDataOfs = 0;
		private VMTask currentTask = null;
		private TaskState taskStateWindow = null;
		private bool targetPaused = false;
		private bool cycleByCycle = false;
		public bool STDebugging = false;
		private bool targetBreakpointsAvailable = false;
		/// <summary>
		/// Number of hex digits used by ToAddressString; the selected task's AddressSize attribute
		/// overrides the default of 4.
		/// </summary>
		public byte bAddressNibbles = 0x04;
		/// <summary>
		/// Items moved from toolStrip1 into the main window's toolbar, kept so closing can move
		/// them back.
		/// </summary>
		private List<ToolStripItem> toolStripItemsInMdiWindow = new List<ToolStripItem>();
		/// <summary>
		/// User-added watch variables; bound to varViewGridView in the constructor and refreshed at
		/// the end of UpdateDebuggingWindows.
		/// </summary>
		private GridBindingList dispVarList = new GridBindingList();
		/// <summary>
		/// 0 when idle, 1 while UpdateTaskWindow runs; only changed through Interlocked.Exchange.
		/// </summary>
		private int alreadyUpdating = 0;
		//Sessions flag
		private bool? displayed_advancedDebugingWillEnd = null;

		/// <summary>
		/// Reads the data offset from the latest registers snapshot.
		/// </summary>
		public uint CurrentDataOffset
		{
			get{return registers.wDataOfs;}
		}

		public VMTask CurrentTask
		{
			get { return currentTask; }
		}

		/// <summary>
		/// Builds the form but talks to neither the DCP file nor the target; both happen in
		/// AdvancedDebugForm_Shown.
		/// </summary>
		public AdvancedDebugForm(ICPSim_Target vmtarget, string dcpFileName, IDebuggingHost hostWindow)
		{
			InitializeComponent();
			vmTarget = vmtarget;
			vmDebuggingTarget = vmtarget as ICPSim_DebuggingTarget;
			this.dcpFileName = dcpFileName;
			varViewGridView.AutoGenerateColumns = false;
			// Each item change repaints only its value cell, column 1, in the matching row.
			dispVarList.ItemChanged += new ItemChangedEventHandler(dispVarList_ItemChanged);
			varViewGridView.DataSource = dispVarList;

			debuggingHostForm = hostWindow;
			//if the debugger runs simultaneously with HW debugger, it should debug ST code
			STDebugging = true;
			//force refresh of Debugging window type
			toolStripButtonVM_CheckedChanged(this, new EventArgs());
			//AUTO variables windows
			autoGridWindow = new GridWatch("AUTO variables", hostWindow, true);
		}
		/// <summary>
		/// Invalidating the cell makes the grid repaint the new DisplayValue without rebinding the
		/// whole list.
		/// </summary>
		private void dispVarList_ItemChanged(object sender, ItemChangedEventArgs e)
		{
			varViewGridView.InvalidateCell(1, e.Index);
		}
		/// <summary>
		/// Returns false when the XML cannot be loaded or a TASK node has no PName attribute;
		/// either way the Code button is disabled and no document is kept.
		/// </summary>
		private bool LoadDCP(string dcpFileName)
		{
			try
			{
				dcpXmlDocument = new XmlDocument();
				dcpXmlDocument.Load(dcpFileName);
				// Each TASK under TARGET/TASKS gives one entry in the task selector.
				XmlNodeList nodesTask = dcpXmlDocument.SelectNodes("/" + ConfigManager.ROM.gCPDevRootConst + "/TARGET/TASKS/TASK");
				foreach (XmlNode nodeTask in nodesTask)
				{
					toolStripComboBoxTasks.Items.Add(nodeTask.Attributes["PName"].Value);
					// Selecting the first entry raises TextChanged, so
					// toolStripComboBoxTasks_TextChanged sets taskName and the memory limits
					// before Shown goes on.
					toolStripComboBoxTasks.SelectedIndex = 0;
				}
				maxDataOfs = 0;
				return true;
			}
			catch
			{
				dcpXmlDocument = null;
				toolShowVMASM.Enabled = false;
				return false;
			}
			finally
			{
				// Runs on success and failure, so the selector is shown only when there are two or
				// more tasks.
				toolStripComboBoxTasks.Visible = toolStripComboBoxTasks.Items.Count > 1;
			}
		}
		/// <summary>
		/// Order matters: the editor must exist before toolShowVMASM is checked, because that
		/// handler loads code into it and shows it.
		/// </summary>
		private void AdvancedDebugForm_Shown(object sender, EventArgs e)
		{
			if (LoadDCP(dcpFileName))
			{
				editorVMASM = new VMASMEditor(this);
				editorVMASM.FormClosing += new FormClosingEventHandler(editorVMASM_FormClosing);
				editorVMASM.BreakpointToggled += new VMASMEditor.BreakpointToggledEvent(editorVMASM_BreakpointToggled);
				editorVMASM.LineHasBreakpoint = new VMASMEditor.LineHasBreakpointDelegate(LineHasBreakpoint);
				editorVMASM.MdiParent = MdiParent;
				// Setting Checked raises the CheckedChanged handlers: the code editor loads and
				// opens, the task window is created and this form is shown.
				toolShowVMASM.Checked = true;
				toolStripButtonTask.Checked = true;
                toolStripAdvancedDebuggingWindow.Checked = true;
			}
			else
			{
                MessageBox.Show("Cannot load DCP file !", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
			}
			autoGridWindow.MdiParent = MdiParent;
			autoGridWindow.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			autoGridWindow.AdjustSize();
			autoGridWindow.FormClosing += new FormClosingEventHandler(autoGridWindow_FormClosing);
			if (toolShowTempVars.Enabled)
			{
				// Setting Checked to false here does not hide the autos window, because its
				// handler only acts on a check.
				toolShowTempVars.Checked = false;
			}
			targetBreakpointsAvailable = vmTarget.GetCapability("SupportsBreakpoints");
			vmTarget.OnPreCommand += new PreCommandEvent(OnPreCommand);
			vmTarget.OnStopped += new StoppedEvent(OnStopped);
			vmTarget.OnCycleStart += new CycleStartEvent(OnCycleStart);
			vmTarget.OnBreakpoint += new BreakpointEvent(OnBreakpoint);
			vmTarget.OnCycleEnd += new CycleEndEvent(OnCycleEnd);
			// Mode 0 puts the target in a known state before any breakpoint is toggled; the
			// returned value goes to targetDebugMode.
			targetDebugMode = vmDebuggingTarget.SetDebuggingMode(0); //Set to 0 just to clear all the breakpoints
			if (MdiParent is ICPDevAppMainWindow)
			{
				// The Auto button stays: the autos show only in their own window, not in
				// varViewGridView.
				toolStripComboBoxTasks.Visible = false;
				ICPDevAppMainWindow appWindow = MdiParent as ICPDevAppMainWindow;
				// The loop always takes Items[0], so it ends only because each item moved to the
				// main window's toolbar leaves toolStrip1.Items.
				while (toolStrip1.Items.Count > 0)
				{
					ToolStripItem item = toolStrip1.Items[0];
					appWindow.AddItemToToolStrip(item);
					toolStripItemsInMdiWindow.Add(item);
				}
				toolStrip1.Visible = false;
			}
			Application.Idle += new EventHandler(Application_Idle);
		}

		/// <summary>
		/// Recomputed on every idle pass, so button states follow targetPaused and the
		/// cycle-by-cycle check without separate update calls.
		/// </summary>
		private void Application_Idle(object sender, EventArgs e)
		{
			toolStripDebugContinue.Enabled = targetPaused;
			// Pause stays clickable in cycle-by-cycle mode even while paused, because there it
			// switches to stepping into instructions.
			toolStripDebugPause.Enabled = !targetPaused || toolStripDebugCycleByCycle.Checked;
			toolStripDebugStepInto.Enabled = !toolStripDebugCycleByCycle.Checked;
			toolStripDebugStepOut.Enabled = targetPaused && !toolStripDebugCycleByCycle.Checked;
			toolStripDebugStepOver.Enabled = targetPaused && !toolStripDebugCycleByCycle.Checked;
		}

		/// <summary>
		/// Command 4 is handled with the StepInto mode and command 8 with StepOver; any other value
		/// counts as a breakpoint hit.
		/// </summary>
		private void OnBreakpoint(uint address, ushort command)
		{
			bool pauseExecution = false;
			registers = vmDebuggingTarget.GetRegisters(taskName);
			// The callback address wins over the program counter read from the target, so the
			// displayed position matches the event.
			if (registers.wProgramCounter != address)
			{
				registers.wProgramCounter = address;
			}
			if (registers.wDataOfs > maxDataOfs)
			{
				maxDataOfs = registers.wDataOfs;
			}
			switch (command)
			{
			case 4:
				pauseExecution = CheckStep(address);
				if (!pauseExecution)
				{
					// The instruction still belongs to the current editor line, so the step mode
					// is sent again and execution moves on.
					StepDebug(StepDebugMode.StepInto);
				}
				else
				{
					debugMode &= ~StepDebugMode.StepInto; //turn off StepInto flag
				}
				break;
			case 8:
				pauseExecution = CheckStep(address);
				if (!pauseExecution)
				{
					StepDebug(StepDebugMode.StepOver);
				}
				else
				{
					debugMode &= ~StepDebugMode.StepOver; //turn off StepOver flag
				}
				break;
			default:
				if (!breakpointList.ContainsKey(address))
				{
					// Stored with false to mark it as reported by the target, not toggled by the
					// user.
					breakpointList.Add(address, false);
				}
				pauseExecution = CheckStep(address);
				break;
			}
			PauseExecution(pauseExecution);
		}

		/// <summary>
		/// Runs before every instruction the target reports; a stored breakpoint pauses at once,
		/// otherwise CheckStep decides.
		/// </summary>
		private void OnPreCommand(uint address, ushort command)
		{
			bool pauseExecution = false;
			if (breakpointList.ContainsKey(address)) pauseExecution = true;
			registers = vmDebuggingTarget.GetRegisters(taskName);
			if (registers.wProgramCounter != address)
			{
				registers.wProgramCounter = address;
			}
			if (registers.wDataOfs > maxDataOfs)
			{
				maxDataOfs = registers.wDataOfs;
			}
			if (!pauseExecution)
			{
				pauseExecution = CheckStep(address);
			}
			PauseExecution(pauseExecution);
			// In step-by-step mode the windows are refreshed in the callback, and DoEvents lets
			// the UI repaint while the target stays paused.
			if (((debugMode & StepDebugMode.StepByStep) > 0) && targetPaused)
			{
				UpdateDebuggingWindowsInvoke();
				Application.DoEvents();
			}
		}

		/// <summary>
		/// Returns true when execution should stop at this address. Always true when the editor is
		/// missing or hidden. With it visible: false if no line owns the address; true if no line
		/// is highlighted yet; true if the highlighted line has addresses and this address is not
		/// among them. Example: highlighted line holds 0x10 and 0x12, address 0x14 on another line
		/// pauses, 0x12 does not.
		/// </summary>
		private bool CheckStep(uint address)
		{
			bool pauseExecution = false;
			if (editorVMASM != null && editorVMASM.Visible)
			{
				LineDebugInfo line = editorVMASM.Code.Find(l => l.Addresses.Contains(address));
				if (line != null)
				{
					LineDebugInfo currentLine = editorVMASM.GetCurrentDebuggingLine();
					if (currentLine != null)
					{
						// A highlighted line with no addresses never causes a pause here.
						if (currentLine.Addresses.Count > 0 && !currentLine.Addresses.Contains(address))
						{
							pauseExecution = true;
						}
					}
					else
					{
						pauseExecution = true;
					}
				}
			}
			else
			{
				pauseExecution = true;
			}
			return pauseExecution;
		}

		/// <summary>
		/// Called at each cycle start, so every cycle resumes the target unless cycle-by-cycle is
		/// checked, in which case it refreshes and pauses.
		/// </summary>
		private void OnCycleStart()
		{
			if (toolStripDebugCycleByCycle.Checked)
			{
				UpdateDebuggingWindowsInvoke();
			}
			PauseExecution(toolStripDebugCycleByCycle.Checked);
		}

		/// <summary>
		/// Raised from the target's side; the task state is read on the UI thread through Invoke,
		/// and any exception is dropped.
		/// </summary>
		private void OnCycleEnd()
		{
			try
			{
				if (InvokeRequired)
				{
					Invoke(new MethodInvoker(()=>{
						UpdateTaskWindow();
					}));
				}
				else
				{
					UpdateTaskWindow();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Keeps the target, targetPaused and the host's simulation state in step; every pause or
		/// resume in this form goes through here.
		/// </summary>
		private void PauseExecution(bool pause)
		{
			vmTarget.Pause(pause);
			targetPaused = pause;
			if (debuggingHostForm != null)
			{
				debuggingHostForm.PauseSimulation(pause);
			}
		}

		/// <summary>
		/// A stopped target counts as paused, and the editor highlight is removed.
		/// </summary>
		private void OnStopped(int reason)
		{
			targetPaused = true;
			ClearDebuggingWindows();
		}

		private void ClearDebuggingWindows()
		{
			if (editorVMASM != null)
			{
				// Line -1 removes the current-line highlight.
				editorVMASM.SetCurrentDebuggingLine(-1);
			}
		}

		/// <summary>
		/// The new thread only marshals back with Invoke, so the caller returns without waiting for
		/// the refresh.
		/// </summary>
		private void UpdateDebuggingWindowsAsync()
		{
			new Thread(()=>{UpdateDebuggingWindowsInvoke();}).Start();
		}

		/// <summary>
		/// Lets callbacks on any thread refresh the windows; exceptions, including Invoke on a
		/// disposed form, are dropped.
		/// </summary>
		private void UpdateDebuggingWindowsInvoke()
		{
			try
			{
				if (InvokeRequired)
				{
					Invoke(new MethodInvoker(()=>{
						UpdateDebuggingWindows();
					}));
				}
				else
				{
					UpdateDebuggingWindows();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Reads the latest registers snapshot; stacks refresh only when the mode is exactly
		/// StepInto and autos are skipped in step-by-step mode. Any exception ends the refresh
		/// silently.
		/// </summary>
		private void UpdateDebuggingWindows()
		{
			try
			{
				if (IsDisposed)
				{
					return;
				}
				if (vmDebuggingTarget != null)
				{
					SuspendLayout();
					txtProgramCounter.Text = ToAddressString(registers.wProgramCounter);
					txtDataOffsetRegister.Text = ToAddressString(registers.wDataOfs);
					txtCycleStartAddress.Text = ToAddressString(registers.cycleStartAdr);
					if (debugMode == StepDebugMode.StepInto)
					{
						UpdateStackWindow(StackTypes.CallStack);
						UpdateStackWindow(StackTypes.DataStack);
					}
					UpdateVMASMWindow();
					UpdateMemoryWindow();
					if (debugMode != StepDebugMode.StepByStep)
					{
						UpdateAutos();
					}
					//UPDATE OWN VARIABLES
					ResumeLayout();
					// Fetches current values for each watch variable into its Variable object;
					// ItemChanged then repaints the cells.
					foreach (Variable var in dispVarList)
					{
						vmTarget.GetData(var);
					}
				}
			}
			catch
			{

			}
		}

		/// <summary>
		/// Periodically check the tasks values
		/// Called at the end of each last cycle in parallel with pause. works only if the debugger Window is opened
		/// </summary>
		private void UpdateTaskWindow()
		{
			// Non-reentrant guard: if an update is already running, this call is skipped rather
			// than queued. The flag goes back to 0 when the update ends, also when it throws.
			if (Interlocked.Exchange(ref alreadyUpdating, 1) == 0)
			{
				// Reads the task state from the target and stores it on the current task, which
				// the task window shows.
				try
				{
					VMTaskState vmtaskstate = vmTarget.GetTaskState();
					if (currentTask != null)
					{
						currentTask.State = vmtaskstate;
					}
				}
				finally
				{
					Interlocked.Exchange(ref alreadyUpdating, 0);
				}
			}
		}

		private void UpdateAutos()
		{
			//TempVars
			AutoGridSetVariables();
		}

		/// <summary>
		/// Moves the editor highlight to the program counter, then fills the instruction box from
		/// that line's inner lines and the current registers.
		/// </summary>
		private void UpdateVMASMWindow()
		{
			if (editorVMASM != null)
			{
				editorVMASM.SetCurrentDebuggingLine((int)registers.wProgramCounter);
				LineDebugInfo line = editorVMASM.GetCurrentDebuggingLine();
				if (line != null)
				{
					txtInstructionInfo.Text = debugInfoUtils.ProcessAutoVariables(line.InnerLines, registers.wProgramCounter, registers.wDataOfs);
				}
			}
		}

		/// <summary>
		/// Both stacks use the same fill; any other stack type leaves the lists unchanged.
		/// </summary>
		private void UpdateStackWindow(StackTypes stackType)
		{
			ListBox targetList;
			uint[] stackValues = vmDebuggingTarget.GetStack(taskName, stackType);
			switch (stackType)
			{
			case StackTypes.CallStack:
				targetList = lbCallStack;
				break;
			case StackTypes.DataStack:
				targetList = lbDataOffsetStack;
				break;
			default:
				return;
			}
			targetList.BeginUpdate();
			targetList.Items.Clear();
			if (stackValues != null)
			{
				foreach (uint value in stackValues)
				{
					// Inserting at index 0 reverses the array: values A, B, C appear as C, B, A,
					// so the last element is on top.
					targetList.Items.Insert(0, ToAddressString(value));
				}
			}
			targetList.EndUpdate();
		}

		/// <summary>
		/// Builds a format such as "X4"; 0x1A becomes "001A". The digit count is a minimum, so
		/// 0x12345 still prints all five digits.
		/// </summary>
		private string ToAddressString(uint address)
		{
			string addressFormat = string.Format("X{0}", bAddressNibbles);
			return address.ToString(addressFormat);
		}

		private void UpdateMemoryWindow()
		{
			// RTF header with a Courier font and a colour table; \cf0 selects its first entry,
			// black, and \cf4 its fifth, dark red.
			const string startText =
"{\\rtf1\\ansi\\ansicpg1250\\deff0\\deflang1045{\\fonttbl{\\f0\\fnil\\fcharset238{\\*\\fname Courier New;}Courier New CE;}}" +
"\r\n" +
"{\\colortbl \\red0\\green0\\blue0;\\red0\\green0\\blue255;\\red128\\green128\\blue0;\\red0\\green128\\blue128;\\red192\\green0\\blue0;\\red192\\green192\\blue192;\\red0\\green255\\blue0;" +
"\r\n" +
"\\red0\\green128\\blue0;\\red0\\green177\\blue177;\\red128\\green2\\blue128;}" +
"\r\n" +
"\\viewkind4\\uc1\\pard\\f0\\fs18\\cf0 ";
			// After each byte, two spaces follow, except every eighth byte, which ends the
			// paragraph, giving rows of eight bytes.
			string[] hexSpacers = new string[] { "  ", "  ", "  ", "  ", "  ", "  ", "  ", "\\par\r\n" };
			StringBuilder hexBuilder = new StringBuilder();
			byte[] displayBytes = vmDebuggingTarget.GetData(taskName, memoryDisplayAddress, memoryDisplaySize);
			if (displayBytes == null)
			{
				return;
			}
			// Bytes of the previous refresh, kept in the control's Tag and compared index by
			// index.
			byte[] oldBytes = rtxtMemory.Tag as byte[];

			hexBuilder.Append(startText);

			//Limit the hex display to 256 bytes
			for (int i = 0; i < displayBytes.Length; i++)
			{
				// Each row starts with the address of its first byte, for example "0108:  " for
				// the second row from 0x0100.
				if (i % 8 == 0)
				{
					hexBuilder.AppendFormat("{0}:  ", ToAddressString((uint)(memoryDisplayAddress + i)));
				}
				//Color * if byte has changed
				byte b = displayBytes[i];
				// With no earlier read every byte is shown in the changed colour.
				if (oldBytes != null && b == oldBytes[i])
				{
					hexBuilder.Append("\\cf0 ");
				}
				else
				{
					hexBuilder.Append("\\cf4 ");
				}
				hexBuilder.AppendFormat("{0:X02}{1}\\cf0 ", b, hexSpacers[i % 8]);
			}
			hexBuilder.Append("\n}\n");
			rtxtMemory.Rtf = hexBuilder.ToString();
			rtxtMemory.Tag = displayBytes;
		}

		/// <summary>
		/// Builds one line per mnemonic-map line with its hex address; it is only called while the
		/// VM button is checked, when STDebugging is false and the else branch below adds the
		/// lines.
		/// </summary>
		private List<LineDebugInfo> GetVMASMCode()
		{
			List<LineDebugInfo> lines = new List<LineDebugInfo>();

			if (dcpXmlDocument == null)
			{
				return lines;
			}
			lines.Clear();

			XmlElement nodeTask = dcpXmlDocument.SelectSingleNode("/" + ConfigManager.ROM.gCPDevRootConst + "/TARGET/TASKS/TASK[@PName=\"" + taskName + "\"]") as XmlElement;
			// The mnemonic map is taken from two levels above the task node, next to TASKS.
			nodeTask = nodeTask.SelectSingleNode("../../MNEMONIC_MAP") as XmlElement;
			string allLines;
			if (nodeTask != null)
			{
				allLines = nodeTask.InnerText;
				// Text from the first dashed separator on is cut off; without one the whole text
				// is kept.
				int endPos = allLines.IndexOf("--------------");
				if (endPos == -1)
				{
					endPos = allLines.Length;
				}
				allLines = allLines.Substring(0, endPos); //get rid of symbol table
				string[] stringLines = allLines.Split('\n');
				foreach (string stringLine in stringLines)
				{
					if (string.IsNullOrEmpty(stringLine))
					{
						continue;
					}
					string cleanLine = stringLine.Trim().Replace("■", "");
					if (string.IsNullOrEmpty(cleanLine))
					{
						continue;
					}
					if (STDebugging)
					{
						if (cleanLine.StartsWith(";!!!!"))
						{
							//delete symbol info inside the LD block
							cleanLine = Regex.Replace(cleanLine, @"([;][!]+[\||\s]+\|)", "");
						}
					}
					else
					{
						uint address;
						LineDebugInfo lineInfo = new LineDebugInfo();
						// Takes the text between the first colon and the next '|' or line end;
						// HexNumber allows surrounding spaces, so " 1A2B " becomes 0x1A2B.
						Match m = Regex.Match(cleanLine, @"(?<=\:)(.*?)(?=\||$)");
						if (!string.IsNullOrEmpty(m.Value))
						{
							if (uint.TryParse(m.Value, NumberStyles.HexNumber, null, out address))
							{
								lineInfo.Addresses.Add(address);
							}
						}
						lineInfo.LineText = cleanLine;
						lineInfo.InnerLines.Add(cleanLine);
						lines.Add(lineInfo);
					}
				}
			}
			return lines;
		}

		/// <summary>
		/// Builds one entry per line of the .cst source file next to the DCP, then attaches to each
		/// the addresses and mnemonic lines of the code blocks that map to it.
		/// </summary>
		private List<LineDebugInfo> GetSTCode()
		{
			List<LineDebugInfo> lines = new List<LineDebugInfo>();

			if (dcpXmlDocument == null)
			{
				return lines;
			}
			lines.Clear();
			try
			{
				// Same path and name as the DCP with the extension changed; a read failure only
				// goes to the console and leaves the list empty.
				using (StreamReader sr = new StreamReader(Path.ChangeExtension(dcpFileName, ".cst"), Encoding.Default))
				{
					string line;
					while ((line = sr.ReadLine()) != null)
					{
						LineDebugInfo lineInfo = new LineDebugInfo();
						lineInfo.LineText = line;
						lines.Add(lineInfo);
					}
				}
			}
			catch(Exception e)
			{
				Console.WriteLine("The file could not be read:");
				Console.WriteLine(e.Message);
			}
			try
			{
				// Holds zero-based .cst line indices of the open blocks; the top one receives the
				// addresses met while it is open.
				Stack<int> levels = new Stack<int>(); //nested levels of PS_Vmach_LD_Block
				XmlElement nodeTask = dcpXmlDocument.SelectSingleNode("/" + ConfigManager.ROM.gCPDevRootConst + "/TARGET/TASKS/TASK[@PName=\"" + taskName + "\"]") as XmlElement;
				nodeTask = nodeTask.SelectSingleNode("../../MNEMONIC_MAP") as XmlElement;
				string allLines;
				if (nodeTask != null)
				{
					allLines = nodeTask.InnerText;
					int endPos = allLines.IndexOf("--------------");
					if (endPos == -1)
					{
						endPos = allLines.Length;
					}
					allLines = allLines.Substring(0, endPos); //get rid of symbol table
					string[] stringLines = allLines.Split('\n');
					for (int lineNumber = 0; lineNumber < stringLines.Length; lineNumber++)
					{
						string stringLine = stringLines[lineNumber];
						if (string.IsNullOrEmpty(stringLine))
						{
							continue;
						}
						string cleanLine = stringLine.Trim().Replace("■", "");
						if (string.IsNullOrEmpty(cleanLine))
						{
							continue;
						}
						if (STDebugging)
						{
							if (cleanLine.StartsWith(";;;;;"))
							{
								Match m = Regex.Match(cleanLine, @"(?<=\{)(.*?)(?=\})");
								if (!string.IsNullOrEmpty(m.Value))
								{
									// Metadata inside braces has three '!'-separated parts; a part
									// starting with B opens a block at the 1-based line in the
									// second part, one starting with E closes the innermost.
									string[] metadata = m.Value.Split('!');
									if (metadata.Length == 3)
									{
										// int.Parse throws on non-numeric text, which the outer
										// catch reports as a bad file format.
										int lineInSource = int.Parse(metadata[2]);
										if (metadata[0].StartsWith("B"))
										{
											levels.Push(int.Parse(metadata[1])-1);
										}
										if (metadata[0].StartsWith("E"))
										{
											levels.Pop();
										}
									}
								}
							}
							else
							{
								uint address;
								// Only lines with a parsed address, inside an open block and
								// matching the address-and-separator pattern are attached.
								if (GetAddressFromLine(cleanLine, out address) && levels.Count > 0 && Regex.Match(cleanLine, @"([:][0-9a-fA-F]+[\||\s].+[\|]+\s+\$)").Success)
								{
									LineDebugInfo vmLineInfo = lines[levels.Peek()];
									vmLineInfo.Addresses.Add(address);
									// A line with "…" is completed from the following lines: each
									// one with the same address replaces "…" with its second '|'
									// field; a line without an address or the end of text stops
									// it. The lines read here are skipped by the outer loop.
									while (cleanLine.Contains("…"))
									{
										if (lineNumber + 1 < stringLines.Length)
										{
											string tempLine = stringLines[++lineNumber];
											uint nextAddress;
											if (!GetAddressFromLine(tempLine, out nextAddress))
											{
												break;
											}
											if (nextAddress == address)
											{
												string[] tempSplit = tempLine.Split('|');
												cleanLine = cleanLine.Replace("…", tempSplit[1].Trim());
											}
										}
										else
										{
											break;
										}
									}
									vmLineInfo.InnerLines.Add(cleanLine);
								}
							}
						}
					}
				}
			}
			catch
			{
				// Any exception, such as a block line past the end of the .cst lines, ends parsing
				// here; the lines built so far are still returned.
				MessageBox.Show(CPSimStrings.strBadFileFormat, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return lines;
		}

		/// <summary>
		/// Returns false with adr 0 when no hex text follows a colon.
		/// </summary>
		private bool GetAddressFromLine(string line, out uint adr)
		{
			adr = 0;
			Match m = Regex.Match(line, @"(?<=\:)(.*?)(?=\||$)");
			if (!string.IsNullOrEmpty(m.Value))
			{

				if (uint.TryParse(m.Value, NumberStyles.HexNumber, null, out adr))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Reloads the editor's code on each check, choosing VM listing or ST source by the VM
		/// button, and clears the highlight.
		/// </summary>
		private void toolShowVMASM_CheckedChanged(object sender, EventArgs e)
		{
			if (toolShowVMASM.Checked)
			{
				if (toolStripButtonVM.Checked)
				{
					editorVMASM.Code = GetVMASMCode();
				}
				else
				{
					editorVMASM.Code = GetSTCode();
				}
				editorVMASM.SetCurrentDebuggingLine(-1);
				editorVMASM.Show();
			}
			else
			{
				editorVMASM.Hide();
			}
		}

		/// <summary>
		/// A line shows a breakpoint when any of its addresses is stored, whichever flag value it
		/// has.
		/// </summary>
		private bool LineHasBreakpoint(LineDebugInfo line)
		{
			try
			{
				foreach (uint address in line.Addresses)
				{
					if (breakpointList.ContainsKey(address))
					{
						return true;
					}
				}
				return false;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Toggles only the lowest address of the line; sorting changes the line's own list.
		/// Example: addresses 0x24 and 0x10 toggle 0x10. Lines with no addresses are ignored.
		/// </summary>
		private void editorVMASM_BreakpointToggled(LineDebugInfo line)
		{
			try
			{
				line.Addresses.Sort();
				if (line.Addresses.Count > 0)
				{
					uint adr = line.Addresses[0];
					if (breakpointList.ContainsKey(adr))
					{
						breakpointList.Remove(adr);
						vmDebuggingTarget.RemoveBreakpoint(adr);
					}
					else
					{
						breakpointList.Add(adr, true);
						vmDebuggingTarget.AddBreakpoint(adr);
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// A user close only hides the editor and unchecks its button, so the same editor is
		/// reused; other close reasons go through.
		/// </summary>
		private void editorVMASM_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				toolShowVMASM.Checked = false;
				editorVMASM.Visible = false;
				e.Cancel = true;
			}
		}

		private void autoGridWindow_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				toolShowTempVars.Checked = false;
				autoGridWindow.Visible = false;
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Runs the non-user closing path directly, so the session is ended without the form
		/// receiving a real close.
		/// </summary>
		public void ExitAdvancedDebugging()
		{
			AdvancedDebugForm_FormClosing(this, new FormClosingEventArgs(CloseReason.MdiFormClosing, false));
		}

		/// <summary>
		/// User closing hides the form through the window button. Any other reason ends the session
		/// if advancedDebugingWillEnd agrees, and is cancelled if not.
		/// </summary>
		private void AdvancedDebugForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				toolStripAdvancedDebuggingWindow.Checked = false;
				e.Cancel = true; //Form is hidden instead of closed
			}
			else
			{ //Stoping just hides the window
				if (!advancedDebugingWillEnd())
				{
					e.Cancel = true;
					return;
				}
				else
				{
					if (e.CloseReason != CloseReason.ApplicationExitCall)
					{
						// On an application exit call the form is not hidden, since the
						// application is ending.
						this.Hide();
					}
					Application.Idle -= Application_Idle;
					//Clear breakpoints in target device
					uint[] bpts = vmDebuggingTarget.GetBreakpoints();
					if (bpts != null)
					{
						foreach (uint bpt in bpts)
						{
							vmDebuggingTarget.RemoveBreakpoint(bpt);
						}
					}
					//Let the target run on
					toolStripDebugContinue_Click(sender, new EventArgs());
					//Set to default "Debug mode" (Continue has just set cycle by cycle)
					vmDebuggingTarget.SetDebuggingMode(0);
					//Unsubscribe from events
					vmTarget.OnPreCommand -= OnPreCommand;
					vmTarget.OnStopped -= OnStopped;
					vmTarget.OnCycleStart -= OnCycleStart;
					vmTarget.OnBreakpoint -= OnBreakpoint;
					vmTarget.OnCycleEnd -= OnCycleEnd;

					//Close(hide) all opened +debugging windows
					if (editorVMASM != null)
					{
						editorVMASM.Close();
					}
					if (autoGridWindow != null)
					{
						autoGridWindow.Close();
					}
					if (taskStateWindow != null)
					{
						taskStateWindow.Close();
					}

					if (MdiParent is ICPDevAppMainWindow)
					{
						ICPDevAppMainWindow appWindow = MdiParent as ICPDevAppMainWindow;
						foreach (ToolStripItem item in toolStripItemsInMdiWindow)
						{
							appWindow.RemoveItemFromToolStrip(item);
							toolStrip1.Items.Add(item);
						}
						toolStripItemsInMdiWindow.Clear();
						toolStrip1.Visible = true;
					}
				}
			}
		}

		/// <summary>
		/// The control is hexadecimal with a step of 256; its maximum is the data memory size from
		/// the DCP.
		/// </summary>
		private void numMemoryAddress_ValueChanged(object sender, EventArgs e)
		{
			memoryDisplayAddress = (uint) numMemoryAddress.Value;
			UpdateMemoryWindow();
		}

		private void toolStripStepDefault_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem != null)
			{
				SelectDebugOption(e.ClickedItem);
			}
		}

		/// <summary>
		/// The item's Tag is unboxed as StepDebugMode; a Tag of another type throws
		/// InvalidCastException.
		/// </summary>
		private void SelectDebugOption(ToolStripItem item)
		{
			StepDebug((StepDebugMode)(item.Tag));
		}

		/// <summary>
		/// Sends the mode to the target only when it differs from the current one, unless force is
		/// set; the return value is kept in targetDebugMode.
		/// </summary>
		public void StepDebug(StepDebugMode mode, bool force = false)
		{
			if (debugMode != mode || force)
			{
				debugMode = mode;
				targetDebugMode = vmDebuggingTarget.SetDebuggingMode((ushort)mode);
			}
		}

		/// <summary>
		/// Switches every per-task setting to the selected task name: memory limit, LCF functions,
		/// address width, code chunks and the VMTask used by the task window.
		/// </summary>
		private void toolStripComboBoxTasks_TextChanged(object sender, EventArgs e)
		{
			XmlElement nodeTask;
			XmlElement nodeMemoryTask;

			taskName = toolStripComboBoxTasks.Text;
			nodeTask = dcpXmlDocument.SelectSingleNode("/" + ConfigManager.ROM.gCPDevRootConst + "/TARGET/TASKS/TASK[@PName=\"" + taskName + "\"]") as XmlElement;
			nodeMemoryTask = nodeTask.SelectSingleNode("../../MEMORY_MAP[@Type=\"data\"]/file") as XmlElement;
			// The Size attribute is read as decimal text and also limits the memory dump.
			numMemoryAddress.Maximum = Decimal.Parse(nodeMemoryTask.GetAttribute("Size"));

			// Check if we run a virtual machine
			// Predeclared variables defined only in VMachines
			XmlElement elmVMachine = nodeTask.SelectSingleNode("../../VMACH") as XmlElement;
			if (elmVMachine != null)
			{
				XmlElement elmVMAsmFile = elmVMachine.SelectSingleNode("FILE_LOC") as XmlElement;
				if (elmVMAsmFile != null)
				{
					string error = debugInfoUtils.LoadLCFFunctions(elmVMAsmFile.InnerText);
					// A non-empty error disables the Auto button and is shown to the user.
					if (error != String.Empty)
					{
						toolShowTempVars.Enabled = false;
						MessageBox.Show(error, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					else
					{
						toolShowTempVars.Enabled = true;
					}
				}
			}

			try
			{
				// The CPU element two levels above the task supplies AddressSize; a missing or
				// unparsable value gives 4 digits.
				XmlElement cpu = nodeTask.SelectSingleNode("../..") as XmlElement;
				if (cpu.HasAttribute("AddressSize"))
				{
					//Extract value from AddressSize field from DCP file
					string bAddressNibblesString = cpu.GetAttribute("AddressSize", "");
					bAddressNibbles = byte.Parse(bAddressNibblesString);
				}
				else
				{
					bAddressNibbles = 0x04;
				}
			}
			catch
			{
				//Set default value
				bAddressNibbles = 0x04;
			}

			//Load FENIXILE code chunks mapped to NC CODE sections
			XmlNodeList listCodeChunks = nodeTask.SelectNodes("../../FENIXILE/CHUNK");
			debugInfoUtils.LoadCodeChunks(listCodeChunks);

			currentTask = new VMTask(taskName, toolStripComboBoxTasks.SelectedIndex);
			// GetAttribute returns an empty string when Cycle is missing, which Convert.ToUInt32
			// rejects with a FormatException.
			currentTask.CycleTime = Convert.ToUInt32(nodeTask.GetAttribute("Cycle"));
			if (taskStateWindow != null)
			{
				taskStateWindow.mTask = currentTask;
			}
		}

		/// <summary>
		/// Rebuilds the automatic-variable list from the debug info of the current line, reads each
		/// value from the target, then rebinds the autos window's grid.
		/// </summary>
		private void AutoGridSetVariables()
		{
			if (autoGridWindow == null)
			{
				return;
			}
			autoGridWindow.listvars.Clear();
			foreach (ListViewVarEntry var in debugInfoUtils.autolist)
			{
				//Add local ST variables only
				if (STDebugging && var.VarLName.IndexOfAny(DebugInfoUtils.TempVarIndicators) != -1)
				{
					continue;
				}
				AutoGridAddVariable(var);
			}
			foreach (Variable var in autoGridWindow.listvars)
			{
				vmTarget.GetData(var);
			}
			autoGridWindow.AdjustSize();
			// The autos window's own grid shows the refilled list; varViewGridView keeps dispVarList.
			autoGridWindow.dataGridView1.DataSource = autoGridWindow.listvars;
		}

		/// <summary>
		/// Names starting with "#" are not shown. The absolute address is the entry's address plus
		/// the data offset, for example 0x10 + 0x200 = 0x210.
		/// </summary>
		private void AutoGridAddVariable(ListViewVarEntry var)
		{
			if (var.VarLName.StartsWith("#"))
			{
				return;
			}
			//Check whether the variable is still the same
			Variable vec = debuggingHostForm.GetVariable(var.AddrInDev + registers.wDataOfs);
			// The host's variable at that address is reused when its name ends with this local
			// name, which keeps its existing state.
			if (vec != null && vec.Name.EndsWith(var.VarLName))
			{
				//No change, no need to update
				autoGridWindow.listvars.Add(vec);
				return;
			}

			//Variable did change
			vec = new Variable(var.VarLName, CPType.Parse(var.VarDispType), var.AddrInDev + registers.wDataOfs);

			autoGridWindow.listvars.Add(vec);
		}

		/// <summary>
		/// KeyPreview is set, so these keys reach the form before child controls. Step keys act
		/// only while paused; Pause and F12 work in any state.
		/// </summary>
		public void AdvancedDebugForm_KeyDown(object sender, KeyEventArgs e)
		{
			if (targetPaused)
			{
				switch (e.KeyCode)
				{
				case Keys.F10:
					if (e.Control)
					{
						// Ctrl+F10 only selects step-by-step mode and does not resume.
						StepDebug(StepDebugMode.StepByStep);
					}
					else
					{
						toolStripDebugStepOver_Click(sender, e);
					}
					e.Handled = true;
					break;
				case Keys.F11:
					if (e.Shift)
					{
						toolStripDebugStepOut_Click(sender, e);
					}
					else
					{
						toolStripDebugStepInto_Click(sender, e);
					}
					e.Handled = true;
					break;
				case Keys.F5:
					if (e.Shift)
					{
						if (e.Control)
						{
							toolStripDebugRestart_Click(sender, e);
						}
						else
						{
							toolStripDebugContinue_Click(sender, e);
						}
					}
					else
					{
						toolStripDebugContinue_Click(sender, e);
					}
					e.Handled = true;
					break;
				}
			}
			switch (e.KeyCode)
			{
			// The Pause key resumes execution.
			case Keys.Pause:
				PauseExecution(false);
				e.Handled = true;
				break;
			case Keys.F12:
				UpdateDebuggingWindowsInvoke();
				e.Handled = true;
				break;
			}
		}

		/// <summary>
		/// Only showing is handled; hiding happens when the autos window is closed by the user.
		/// </summary>
		private void toolShowTempVars_CheckedChanged(object sender, EventArgs e)
		{
			if (toolShowTempVars.Checked)
			{
				autoGridWindow.Show();
			}
		}
		/// <summary>
		/// Refresh runs through a worker thread, so the caller returns before the windows are
		/// updated.
		/// </summary>
		public void PauseToggled(bool paused)
		{
			if (paused)
			{
				UpdateDebuggingWindowsAsync();
			}
		}

		/// <summary>
		/// The new variable joins the grid's data source at once; its value is read at the next
		/// window refresh.
		/// </summary>
		private void AddVariableAction(object sender, EventArgs e)
		{
			FrmAddVariable frm = new FrmAddVariable(debuggingHostForm);
			if (frm.ShowDialog() == DialogResult.OK)
			{
				Variable newVar = new Variable();
				uint address;
				// The dialog takes the address as decimal text; other text such as "1A" adds no
				// variable, as in the watch lists.
				if (!uint.TryParse(frm.txtAddress.Text, out address))
				{
					return;
				}
				newVar.Address = address;
				newVar.Name = newVar.DisplayName = frm.txtIdentifier.Text;
				newVar.Type = CPType.Parse(frm.cbVariableType.Text);
				dispVarList.Add(newVar);
			}
		}

		private void RemoveVariableAction(object sender, EventArgs e)
		{
			if (varViewGridView.CurrentRow != null)
			{
				dispVarList.Remove(varViewGridView.CurrentRow.DataBoundItem as Variable);
			}
		}

		/// <summary>
		/// Dumps data memory from address 0 up to the DCP's data size into a file named after the
		/// task by default; the writer is closed even when reading fails.
		/// </summary>
		private void bSaveMemory_Click(object sender, EventArgs e)
		{
			saveFileDialog1.FileName = (taskName + ".bin");
			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				BinaryWriter bw = new BinaryWriter(new FileStream(saveFileDialog1.FileName, FileMode.Create));
				try
				{
					byte[] array = vmDebuggingTarget.GetData(taskName, 0, (uint)numMemoryAddress.Maximum);
					bw.Write(array);
				}
				finally
				{
					bw.Close();
				}
			}
		}

		/// <summary>
		/// VM checked means VM listing debugging, unchecked means ST debugging; the open editor is
		/// reloaded with the matching code.
		/// </summary>
		private void toolStripButtonVM_CheckedChanged(object sender, EventArgs e)
		{
			STDebugging = !toolStripButtonVM.Checked;
			if (editorVMASM != null)
			{
				toolShowVMASM_CheckedChanged(sender, e);
			}
		}

		/// <summary>
		/// Checking creates the task window once, at the top-left of the top-level form; unchecking
		/// closes it and drops the reference, so the next check creates a new one.
		/// </summary>
		private void toolStripButtonTask_CheckedChanged(object sender, EventArgs e)
		{
			if (toolStripButtonTask.Checked)
			{
				if (taskStateWindow == null)
				{
					taskStateWindow = new TaskState(currentTask);
					taskStateWindow.MdiParent = this.TopLevelControl as Form;
					Point p;
					p = new Point();
					taskStateWindow.Left = p.X;
					taskStateWindow.Top = p.Y;
					taskStateWindow.StartPosition = FormStartPosition.Manual;
					taskStateWindow.FormClosing += new FormClosingEventHandler(taskStateWindow_FormClosing);
					taskStateWindow.Show();
				}
			}
			else
			{
				taskStateWindow.Close();
				taskStateWindow = null;
			}
		}

		/// <summary>
		/// Closing the task window by any route unchecks the button so both stay in step.
		/// </summary>
		void taskStateWindow_FormClosing(object sender, FormClosingEventArgs e)
		{
			toolStripButtonTask.Checked = false;
		}

		/// <summary>
		/// In cycle-by-cycle mode this switches to stepping into instructions; while running it
		/// forces StepInto so the target stops at the next instruction callback.
		/// </summary>
		private void toolStripDebugPause_Click(object sender, EventArgs e)
		{
			if (toolStripDebugCycleByCycle.Checked)
			{
				toolStripDebugStepInto_Click(sender, e);
				toolStripDebugCycleByCycle.Checked = false;
			}
			else
			{
				if (!targetPaused)
				{
					// force sends the mode even when debugMode already holds StepInto.
					StepDebug(StepDebugMode.StepInto, true);
					toolStripDebugCycleByCycle.Checked = false;
				}
			}
		}

		private void toolStripDebugStepInto_Click(object sender, EventArgs e)
		{
			// Sends StepInto only when that bit is not already set in debugMode, then resumes.
			if ((debugMode & StepDebugMode.StepInto) == 0)
			{
				StepDebug(StepDebugMode.StepInto);
			}
			PauseExecution(false);
		}

		/// <summary>
		/// Step out and step over act only while paused; each selects its mode and resumes.
		/// </summary>
		private void toolStripDebugStepOut_Click(object sender, EventArgs e)
		{
			if (targetPaused)
			{
				StepDebug(StepDebugMode.StepOut);
				PauseExecution(false);
			}
		}

		private void toolStripDebugStepOver_Click(object sender, EventArgs e)
		{
			if (targetPaused)
			{
				StepDebug(StepDebugMode.StepOver);
				PauseExecution(false);
			}
		}

		private void toolStripDebugRestart_Click(object sender, EventArgs e)
		{
			vmTarget.Stop();
			vmTarget.Run(84);
		}

		/// <summary>
		/// Cycle-by-cycle mode plus resume lets the target run until the next cycle start, where
		/// OnCycleStart decides whether to pause.
		/// </summary>
		private void toolStripDebugContinue_Click(object sender, EventArgs e)
		{
			StepDebug(StepDebugMode.CycleByCycle);
			PauseExecution(false);
			ClearDebuggingWindows();
		}

		/// <summary>
		/// Unchecking leaves the debug mode as it is; only a check sends CycleByCycle.
		/// </summary>
		private void toolStripDebugCycleByCycle_CheckedChanged(object sender, EventArgs e)
		{
			if (toolStripDebugCycleByCycle.Checked)
			{
				StepDebug(StepDebugMode.CycleByCycle);
			}
		}

		/// <summary>
		/// Asks once per session and caches the answer: null means undecided. Yes clears all
		/// breakpoints, sets mode 0 and calls a public FinishDebugging method when the target type
		/// has one; No ends without that. Cancel leaves it undecided and returns false, so the next
		/// close asks again. Targets without the capability end at once.
		/// </summary>
		public bool advancedDebugingWillEnd()
		{
			if (displayed_advancedDebugingWillEnd == null)
			{
				if (vmTarget.GetCapability("advancedDebugingWillEnd"))
				{
					DialogResult dialog = MessageBox.Show("Would you like to finish advanced debugging session, clear breakpoints, and restore normal work of the device?", "Finish session", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
					switch (dialog)
					{
						case DialogResult.Yes:
							//Clear breakpoints in target and in script intepreter
							if (breakpointList != null)
							{
								foreach (KeyValuePair<uint, bool> pair in breakpointList)
								{
									vmDebuggingTarget.RemoveBreakpoint(pair.Key);
								}
								breakpointList.Clear();
							}

							//Set debug mode to none (to stop tracing)
							vmDebuggingTarget.SetDebuggingMode(0);

							//Try to find method for ending of debugging session and call it, if the method is availible
							System.Type targetType = vmTarget.GetType();
							// The method is looked up by reflection, so targets without it are
							// still accepted.
							if (targetType.GetMember("FinishDebugging", MemberTypes.Method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod).Length > 0)
							{
								bool result = (bool)targetType.InvokeMember("FinishDebugging", BindingFlags.Public | BindingFlags.InvokeMethod | BindingFlags.Instance, null, vmTarget, null);
							}
							displayed_advancedDebugingWillEnd = true;
							return true;
						case DialogResult.No:
							displayed_advancedDebugingWillEnd = true;
							return true;
						default:
							displayed_advancedDebugingWillEnd = null;
							return false;
					}
				}
				else
				{
					displayed_advancedDebugingWillEnd = true;
					return true;
				}
			}
			return (bool)displayed_advancedDebugingWillEnd;
		}

		/// <summary>
		/// The hidden button decides the form's visibility; user closing unchecks it instead of
		/// closing the form.
		/// </summary>
		private void toolStripAdvancedDebuggingWindow_CheckedChanged(object sender, EventArgs e)
		{
			if (toolStripAdvancedDebuggingWindow.Checked)
			{
				this.Show();
			}
			else
			{
				this.Hide();
			}
		}
	}
}
