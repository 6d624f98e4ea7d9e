using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DRAVOVAN.Tests
{
    /// <summary>
    /// Answers the modal dialogs opened while it lives: a timer inside each dialog's own message
    /// loop hands the dialog to the answer once, then closes it if the answer did not.
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        private readonly HashSet<Form> answered = new HashSet<Form>();

        public readonly List<Form> Seen = new List<Form>();

        public Dialogs(Action<Form> answer)
        {
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form.Modal && form.Visible && answered.Add(form))
                    {
                        Seen.Add(form);
                        answer(form);
                        if (form.Visible) form.Close();
                    }
                }
            };
            timer.Start();
        }

        public Dialogs() : this(delegate { })
        {
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }

    /// <summary>
    /// A new empty working folder for the duration of a test.
    /// </summary>
    internal sealed class FreshFolder : IDisposable
    {
        private readonly string previous = Directory.GetCurrentDirectory();

        private readonly string Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public FreshFolder()
        {
            Directory.CreateDirectory(Folder);
            Directory.SetCurrentDirectory(Folder);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(previous);
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>
    /// Closes every form a test left open.
    /// </summary>
    public abstract class FormsTest : IDisposable
    {
        internal static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        internal static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Raises a control's event through its protected On method, as the user's action would.
        /// </summary>
        internal static void Raise(Control control, string onMethod)
        {
            control.GetType().GetMethod(onMethod, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(EventArgs) }, null)
                .Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Runs the action as the program runs it: an exception thrown in a form's Load goes to
        /// the thread exception handler, as Program sets it up, and is returned here.
        /// </summary>
        internal static Exception ReportingErrors(Action action)
        {
            Exception error = null;
            ThreadExceptionEventHandler handler = delegate(object sender, ThreadExceptionEventArgs e) { error = e.Exception; };
            Application.ThreadException += handler;
            try
            {
                action();
            }
            finally
            {
                Application.ThreadException -= handler;
            }
            return error;
        }

        public void Dispose()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                form.Dispose();
            }
        }
    }
}
