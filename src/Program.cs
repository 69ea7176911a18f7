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
            string project = args.Length > 0 ? System.IO.Path.GetFullPath(args[0]) : null;
            // Relative paths in a project, such as its VM specification, are taken from the
            // program's folder.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            if (project != null && form.OpenProject(project))
            {
                form.StartSimulation();
            }
            Application.Run(form);
        }
    }
}
