/*
 * Starts the main window and sends unhandled exceptions to two handlers. Exceptions on the UI
 * thread go to a dialog where the user can abort, retry or ignore. Exceptions on other threads go
 * to the log. If either handler's own reporting fails, it falls back to a plain message box and
 * exits. Both handlers are registered before Application.Run, so they cover the whole life of the
 * form.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;
using KaltgasTool.Properties;

namespace KaltgasTool
{
    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.ControlAppDomain)]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.ThreadException += new ThreadExceptionEventHandler(applicationThreadException);
            // This call must come before any form is created; CatchException routes UI-thread
            // exceptions to ThreadException instead of the default dialog.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            // Covers exceptions from non-UI threads, which still end the process after this
            // handler returns.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(currentDomainUnhandledException);
            Application.Run(new FrmMain(args));
        }

        private static void currentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                var exception = (Exception)e.ExceptionObject;
                Logger.Log.FatalFormat("An application error occurred. - {0} - Stack Trace: {1}", exception.Message, exception.StackTrace);
            }
            catch (Exception ex)
            {
                // Writing to the log failed, so the user is told directly and the application is
                // asked to exit.
                try
                {
                    MessageBox.Show(Resources.Could_not_write_the_error_to_the_event_log__Reason__ + ex.Message,
                        Resources.Fatal_Non_UI_KaltgasTool_Error,
                        MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                finally
                {
                    Application.Exit();
                }
            }
        }
        
        private static void applicationThreadException(object sender, ThreadExceptionEventArgs t)
        {
            // Starts as Cancel so that, when the dialog itself fails, the Abort check below does
            // not call Exit a second time.
            var result = DialogResult.Cancel;
            try
            {
                // Retry and Ignore both return without exiting, so the message loop keeps running.
                result = ShowThreadExceptionDialog("KaltgasTool Error", t.Exception);
            }
            catch
            {
                try
                {
                    MessageBox.Show(Resources.Fatal_KaltgasTool_Error, Resources.Fatal_KaltgasTool_Error,
                        MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Stop);
                }
                finally
                {
                    Application.Exit();
                }
            }

            // Exits the program when the user clicks Abort.
            if (result == DialogResult.Abort) Application.Exit();
        }

        // Creates the error message and displays it.
        private static DialogResult ShowThreadExceptionDialog(string title, Exception e)
        {
            var errorMsg = "An application error occurred. Please contact the administrator " +
                               "with the following information:\n\n";
            errorMsg = errorMsg + e.Message + "\n\nStack Trace:\n" + e.StackTrace;
            return MessageBox.Show(errorMsg, title, MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Stop);
        }
    }
}
