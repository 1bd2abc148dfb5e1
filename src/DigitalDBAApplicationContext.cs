using DigitalDBA.Task;
using DigitalDBA.GUI;
using DigitalDBA.Notification;
using DigitalDBA.Utility;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

namespace DigitalDBA
{
	/// <summary>
	/// Tray-only application context: it owns the notify icon and the three worker threads, and it
	/// creates the main form only on demand, so the message loop keeps running with no form open.
	/// </summary>
	public class DigitalDBAApplicationContext : ApplicationContext
	{
		private static Object mainFormLock = new Object();
	
		private IContainer components;
		private NotifyIcon monitorNotifyIcon;
		private ContextMenu monitorNotifyIconContextMenu;
		private MenuItem exitContextMenuItem;
		private MenuItem showContextMenuItem;
		private Thread DBAThread;
		private Thread taskManagerThread;
		private Thread notificationManagerThread;

		public DigitalDBAApplicationContext()
		{
			try
			{
				InitializeContext();

				// The workers start before the option check below, so they are already running
				// when the first-run form appears.
				DBAThread = new Thread(new ThreadStart(DBA.Run));
				DBAThread.Start();

				taskManagerThread = new Thread(new ThreadStart(TaskManager.Run));
				taskManagerThread.Start();

				notificationManagerThread = new Thread(new ThreadStart(NotificationManager.Run));
				notificationManagerThread.Start();

				// On first run the option file gets default values and the form opens straight
				// away; after that, startup stays silent in the tray.
				if(Option.Initialized == false)
				{
					Option.InitializeOptionFile();
					ShowForm();
				}
			}
			catch(Exception e)
			{
				ExceptionLogger.Log(e);
			}
		}

		private void InitializeContext()
		{

			this.components = new System.ComponentModel.Container();
			this.monitorNotifyIcon = new NotifyIcon(this.components);
			this.monitorNotifyIconContextMenu = new ContextMenu();
			this.showContextMenuItem = new MenuItem();
			this.exitContextMenuItem = new MenuItem();

			// 
			// monitorNotifyIcon
			//
			this.monitorNotifyIcon.ContextMenu = this.monitorNotifyIconContextMenu;
			this.monitorNotifyIcon.DoubleClick += new EventHandler(this.monitorNotifyIcon_DoubleClick);
			this.monitorNotifyIcon.Icon = new Icon(typeof(DigitalDBAApplicationContext), "digitaldba.ico");
			this.monitorNotifyIcon.Text = "Digital DBA";
			this.monitorNotifyIcon.Visible = true;

			// 
			// monitorNotifyIconContextMenu
			//
			this.monitorNotifyIconContextMenu.MenuItems.AddRange(new MenuItem[] {this.showContextMenuItem, this.exitContextMenuItem});
			
			// 
			// showContextMenuItem
			// 
			this.showContextMenuItem.Index = 0;
			this.showContextMenuItem.Text = "&Open Digital DBA";
			this.showContextMenuItem.DefaultItem = true;
			this.showContextMenuItem.Click +=new EventHandler(this.showContextMenuItem_Click);
			
			// 
			// exitContextMenuItem
			// 
			this.exitContextMenuItem.Index = 1;
			this.exitContextMenuItem.Text = "&Exit";
			this.exitContextMenuItem.Click += new EventHandler(this.exitContextMenuItem_Click);	

		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
		}

		private void showContextMenuItem_Click(object sender, EventArgs e)
		{
			ShowForm(); 
		}

		private void exitContextMenuItem_Click(object sender, EventArgs e)
		{
			exitApplication();
		}

		private void showOptionsDialog_Click(object sender, EventArgs e)
		{
			exitApplication();
		}

		public void exitApplication()
		{
			// Each thread field is used without a null check, so this assumes the constructor got
			// as far as starting all three threads.
			DBAThread.Abort();
			taskManagerThread.Abort();
			notificationManagerThread.Abort();
			// The tray icon goes before the message loop ends, not later in its finalizer.
			monitorNotifyIcon.Visible = false;
			base.ExitThread();
		}

		private void monitorNotifyIcon_DoubleClick(object sender, EventArgs e)
		{
			ShowForm();
		}

		// Shows the form window, or makes it the foreground window.
		private void ShowForm() 
		{
			// The lock keeps the null test and the form assignment together, so the menu and the
			// double-click cannot open two forms.
			lock (mainFormLock) {
				if (base.MainForm == null) {
					// Display the form:
                    //
					// Create an instance of the form if one is not already 
					// around and make it the main form of the application.
					base.MainForm = new DigitalDBA.GUI.frmMain();

					base.MainForm.Show(); // displays the form non-modally

					// The only exit point in this application is when the user 
					// selects "Exit" from the menu items.

					// Register for when the form is closed:
					base.MainForm.Closed +=new EventHandler(this.mainForm_Closed);
				}
				else
				{
					base.MainForm.Activate(); // this will give the form focus
				}

			}
		}

		private void mainForm_Closed(object sender, EventArgs e)
		{
			// Clearing MainForm lets the next ShowForm build a new form instead of activating a
			// disposed one.
			lock (mainFormLock) {
				// Forget this form once it's been closed; we'll create a new
				// one the next time someone wants it.
				base.MainForm = null;
			}
		}

		// ExitThreadCore is the polite way to make a thread or application that uses 
		// ApplicationContexts exit. It makes ApplicationContext call Close on
		// each form on any of its threads, the MainForm last. When all the forms are 
		// destroyed, ApplicationContext calls ExitThread on all the ApplicationContexts
		// and the message loops end.
		protected override void ExitThreadCore() 
		{
			lock (mainFormLock) {
				if (base.MainForm != null) {
					// When we say exit, be nice and call Close on everything
					base.MainForm.Close();
				}
			}
			// Always give the base class a chance:
			base.ExitThreadCore();
		}
	}
}
