/*
 * Starts the Windows Forms application through a single-instance controller. Main hooks a global
 * UI-thread exception handler and sets rendering defaults, then hands control to the controller's
 * Run. The controller's OnCreateMainForm calls AppInit to set up the trace log from saved
 * settings, then builds the main form with the command-line arguments. A later launch only brings
 * the existing main form forward.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using ELRITRA;

namespace CubeTapeManager3
{
	static class Program
	{
		// This is our application-global Debug/Trace log object
		public static LoggingTraceListener DebugLogger;

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main (string[] args)
		{
			// Registered before Run so unhandled exceptions on the UI thread go to ErrorForm.
			Application.ThreadException += new ThreadExceptionEventHandler (AppGlobalExceptionHandler);

			Application.EnableVisualStyles ();
			Application.SetCompatibleTextRenderingDefault (false);

			SingleInstanceController controller = new SingleInstanceController ();
			controller.Run (args);
		}

		public static void AppInit (string [] args)
		{
			DebugLogInit ();
		}

		public static void InvalidConfiguration ()
		{			
			string caption = "Invalid Configuration";
			MessageBox.Show ("Cannot continue.\n\nThe configuration appears to be Incompatible or Corrupt.\nPlease check that the Configuration File is the correct version.\n\nThe Application will now close.\n",
				              caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			// Reached only after the user dismisses the modal message box.
			Application.Exit ();
		}

		private static void AppGlobalExceptionHandler (object sender, ThreadExceptionEventArgs e)
		{
			ErrorForm.ShowException (e.Exception, false);
		}

		private static void DebugLogInit ()
		{
			DebugLogger = new LoggingTraceListener ();
			DebugLogger.LogFilename = Properties.Settings.Default.DebugLogFilename;
			DebugLogger.LoggingEnabled = Properties.Settings.Default.DebugLogEnabled;
			Trace.Listeners.Clear ();			// Remove any previous listeners
			Trace.Listeners.Add (DebugLogger);	// And add ours
		}
	}

	public class SingleInstanceController : Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase
	{
		public SingleInstanceController ()
		{
			this.IsSingleInstance = true;

			this.StartupNextInstance += new Microsoft.VisualBasic.ApplicationServices.StartupNextInstanceEventHandler (this_StartupNextInstance);
		}

		void this_StartupNextInstance (object sender, Microsoft.VisualBasic.ApplicationServices.StartupNextInstanceEventArgs e)
		{
			// Runs in the already-running instance when another launch occurs; the new launch's
			// arguments in e are not used.
			this.MainForm.Activate ();
		}

		protected override void OnCreateMainForm ()
		{
			string [] argsArray =	this.CommandLineArgs.ToArray ();

			// Runs before the form is built, so trace output during form construction already
			// reaches DebugLogger.
			Program.AppInit (argsArray);
			this.MainForm = new MainForm (argsArray);
		}
	}	

}
