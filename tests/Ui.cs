using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using KaltgasTool.Properties;

namespace KaltgasTool.Tests
{
    /// <summary>
    /// Reaches the forms' controls and handlers as their events would, and answers the modal
    /// dialogs they open.
    /// </summary>
    internal static class Ui
    {
        /// <summary>A port where no device answers.</summary>
        public const string NoDevice = "/tmp/kaltgastool-no-device";

        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>
        /// The main window as Program.Main creates it, with its ControllerPort setting on the given
        /// port for the time it connects; the setting is never saved with that port.
        /// </summary>
        public static FrmMain MainWindow(string port, params string[] args)
        {
            var stored = Settings.Default.ControllerPort;
            Settings.Default.ControllerPort = port;
            try {
                return new FrmMain(args);
            } finally {
                Settings.Default.ControllerPort = stored;
            }
        }

        public static T Get<T>(object target, string field)
        {
            return (T) target.GetType().GetField(field, Members).GetValue(target);
        }

        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, Members).SetValue(target, value);
        }

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethods(Members)
                .Single(m => m.Name == method && m.GetParameters().Length == args.Length)
                .Invoke(target, args);
        }

        /// <summary>Calls a handler with the form as sender, as a click would.</summary>
        public static void Click(object form, string handler)
        {
            Call(form, handler, form, EventArgs.Empty);
        }

        public static void Tick(FrmMain form)
        {
            Click(form, "MainTimerTick");
        }

        /// <summary>
        /// Runs action while a timer on this thread hands each modal dialog that opens to answer.
        /// An exception in answer closes the dialog and is thrown once action returns.
        /// </summary>
        public static void Answering(Action<Form> answer, Action action)
        {
            Exception failure = null;
            using (var timer = new Timer {Interval = 200}) {
                timer.Tick += (sender, e) => {
                    foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToArray()) {
                        try {
                            answer(form);
                        } catch (Exception ex) {
                            failure = failure ?? ex;
                            form.Close();
                        }
                    }
                };
                timer.Start();
                action();
            }
            if (failure != null) {
                throw new InvalidOperationException("Answering a dialog failed", failure);
            }
        }

        /// <summary>Presses OK in a message box.</summary>
        public static void Ok(Form dialog)
        {
            dialog.DialogResult = DialogResult.OK;
        }

        /// <summary>Types a path into a file dialog and accepts it.</summary>
        public static Action<Form> ChooseFile(string path)
        {
            return dialog => {
                All(dialog).OfType<ComboBox>().ElementAt(1).Text = path;
                All(dialog).OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
            };
        }

        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls) {
                yield return child;
                foreach (var grandChild in All(child)) {
                    yield return grandChild;
                }
            }
        }
    }
}
