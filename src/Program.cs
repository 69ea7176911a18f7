using System;
using System.Windows.Forms;

namespace CPSim
{
    static class Program
    {
        /// <summary>
        /// Runs the main window; an optional argument is a project (.dcp or .xcp) opened and
        /// started at once.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Form1 form = new Form1();
            if (args.Length > 0 && form.OpenProject(args[0]))
            {
                form.StartSimulation();
            }
            Application.Run(form);
        }
    }
}
