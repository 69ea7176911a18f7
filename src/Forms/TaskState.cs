using System;
using System.Windows.Forms;

namespace CPSim
{
	/// <summary>
	/// Small window showing the debugged task: its name, cycle time and state, refreshed by a
	/// timer while the window is open.
	/// </summary>
	public partial class TaskState : Form
	{
		public VMTask mTask;

		public TaskState(VMTask task)
		{
			InitializeComponent();
			mTask = task;
			RefreshTask();
		}

		private void RefreshTask()
		{
			if (mTask == null)
			{
				lblTaskValue.Text = lblCycleValue.Text = lblStateValue.Text = "-";
				return;
			}
			lblTaskValue.Text = mTask.ShortName;
			lblCycleValue.Text = mTask.CycleTime + " ms";
			lblStateValue.Text = mTask.State.ToString();
		}

		private void timerRefresh_Tick(object sender, EventArgs e)
		{
			RefreshTask();
		}
	}
}
