using System;
using System.Threading;
using System.Windows.Forms;

namespace DRAVOVAN
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Mono hides a form whose Load throws, and for the main form that ends the program;
            // the exception dialog lets it go on, as on .NET Framework.
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            Application.Run(new LoadData());
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            using (ThreadExceptionDialog dialog = new ThreadExceptionDialog(e.Exception))
            {
                if (dialog.ShowDialog() == DialogResult.Abort) Application.Exit();
            }
        }
    }
}
