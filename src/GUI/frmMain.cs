/*
 * Main window of a Windows Forms program that lists databases and scheduled tasks on two tabs and
 * lets the user add, edit, remove, disable and run them through toolbars, context menus and the
 * main menu. Main refuses to start a second process of the same name, seeds a trial license when
 * none exists and hands control to an application context. The form rebuilds its two list views
 * from the MDBList instance and the static TaskList whenever their added, removed or updated
 * events fire, and each task's start, complete and abort events set the status bar text. License
 * state, read at construction and on every license update, shows or hides the trial banner and its
 * two link labels. An idle handler keeps the edit, remove, disable and execute buttons in step
 * with the list selections, and a private comparer sorts either list by the clicked column, as
 * dates where both cells parse and as text otherwise.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DigitalDBA.Task;
using DigitalDBA.Utility;
using DigitalDBA.License;

namespace DigitalDBA.GUI
{
	/// <summary>
	/// Summary description for frmMain.
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.ListView lvTasks;
		private System.Windows.Forms.ListView lvDatabases;
		private System.Windows.Forms.ColumnHeader DBName;
		private System.Windows.Forms.ColumnHeader DBLocation;
		private System.Windows.Forms.ColumnHeader taskName;
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItemFile;
		private System.Windows.Forms.MenuItem menuItemView;
		private System.Windows.Forms.MenuItem menuItemHelp;
		private System.Windows.Forms.ColumnHeader taskID;
		private System.Windows.Forms.ColumnHeader nextRun;
		private System.Windows.Forms.ColumnHeader DBID;
		private System.Windows.Forms.TabPage tabDatabases;
		private System.Windows.Forms.TabPage tabScheduledTasks;
		private System.Windows.Forms.ImageList tabImages;
		private System.Windows.Forms.StatusBarPanel statusBarPanel1;
		private System.Windows.Forms.ToolBar toolbarDB;
		private System.Windows.Forms.ToolBarButton newDB;
		private System.Windows.Forms.ToolBarButton editDB;
		private System.Windows.Forms.ToolBarButton deleteDatabase;
		private System.Windows.Forms.ImageList toolbarImages;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBar toolbarTask;
		private System.Windows.Forms.ToolBarButton editTask;
		private System.Windows.Forms.ToolBarButton executeTask;
		private System.Windows.Forms.ContextMenu contextMenuDB;
		private System.Windows.Forms.MenuItem contextMenuItemAddDB;
		private System.Windows.Forms.MenuItem contextMenuItemEditDB;
		private System.Windows.Forms.MenuItem contextMenuItemRemoveDb;
		private System.Windows.Forms.ContextMenu contextMenuTask;
		private System.Windows.Forms.MenuItem menuItemAdd;
		private System.Windows.Forms.MenuItem menuItemEditTask;
		private System.Windows.Forms.MenuItem menuItemExecuteTask;
		private System.Windows.Forms.MenuItem menuItemDBs;
		private System.Windows.Forms.MenuItem menuItemSTasks;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolBar ToolbarTask;
		private System.Windows.Forms.MenuItem menuItemNew;
		private System.Windows.Forms.MenuItem menuItemClose;
		private System.Windows.Forms.ToolBarButton disableTask;
		private System.Windows.Forms.MenuItem menuItemDisableTask;
		private System.Windows.Forms.ToolBarButton getHelpTasks;
		private System.Windows.Forms.ToolBarButton getHelpDBs;
		private System.Windows.Forms.Label lblTrialMessage;
		private System.Windows.Forms.ColumnHeader colEnabled;
		private System.Windows.Forms.MenuItem menuItemHelpContents;
		private System.Windows.Forms.MenuItem menuItemHelpAbout;
		private System.Windows.Forms.MenuItem menuItemHelpLicKey;
		private System.Windows.Forms.MenuItem menuItemTools;
		private System.Windows.Forms.MenuItem menuItemOptions;
		private System.Windows.Forms.Label lblBuyLink;
		private System.Windows.Forms.Label lblEnterLicenseLink;

		/// <summary>
		/// The sort columns of the database and the task list; -1 matches no column, so the first
		/// header click on a list always sorts ascending.
		/// </summary>
		private int sortColumn = -1;
		private int taskSortColumn = -1;

		/// <summary>
		/// Instance whose MDBs fill lvDatabases and whose added, removed and updated events redraw
		/// it; because the field has the same name as its type, MDBList.X inside this class
		/// resolves to this instance.
		/// </summary>
		private MDBList MDBList = new MDBList();

		public frmMain()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Runs before any handler is hooked, so the banner and links match the current license
			// from the first paint; later changes arrive through the LicenseManager.Updated
			// subscription below.
			CheckLicense(null, null);

			// Application.Idle fires each time the message queue empties, so OnIdle runs many
			// times a second while the form is open and keeps button states current without
			// per-click bookkeeping.
			Application.Idle += new EventHandler(OnIdle);

			LoadDatabaseView();
			// This also hooks into the tasks' events
			LoadTaskView();

			// Hook into the task collection events
			TaskList.TaskAdded += new EventHandler(TaskList_TaskAdded);
			MDBList.MDBAdded += new EventHandler(MDBList_MDBAdded);
			MDBList.MDBRemoved += new EventHandler(MDBList_MDBRemoved);
			MDBList.MDBUpdated += new EventHandler(MDBList_MDBUpdated);
			TaskList.TaskAdded += new EventHandler(TaskList_TaskAdded);
			TaskList.TaskRemoved += new EventHandler(TaskList_TaskRemoved);
			TaskList.TaskUpdated += new EventHandler(TaskList_TaskUpdated);
			License.LicenseManager.Updated += new EventHandler(CheckLicense);

			#region status bar
			// Only set when a task is scheduled; otherwise the panel stays empty until a task
			// completes.
			if (TaskList.NextTask != null)
			{
				statusBarPanel1.Text =  
					"Next Task: " + TaskList.NextTask.TaskName 
					+ " will begin at " 
					+ TaskList.NextTask.DueDate.ToString();
			}
			#endregion

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmMain));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabDatabases = new System.Windows.Forms.TabPage();
			this.lblEnterLicenseLink = new System.Windows.Forms.Label();
			this.lblBuyLink = new System.Windows.Forms.Label();
			this.lblTrialMessage = new System.Windows.Forms.Label();
			this.toolbarDB = new System.Windows.Forms.ToolBar();
			this.newDB = new System.Windows.Forms.ToolBarButton();
			this.editDB = new System.Windows.Forms.ToolBarButton();
			this.deleteDatabase = new System.Windows.Forms.ToolBarButton();
			this.getHelpDBs = new System.Windows.Forms.ToolBarButton();
			this.toolbarImages = new System.Windows.Forms.ImageList(this.components);
			this.lvDatabases = new System.Windows.Forms.ListView();
			this.DBID = new System.Windows.Forms.ColumnHeader();
			this.DBName = new System.Windows.Forms.ColumnHeader();
			this.DBLocation = new System.Windows.Forms.ColumnHeader();
			this.contextMenuDB = new System.Windows.Forms.ContextMenu();
			this.contextMenuItemAddDB = new System.Windows.Forms.MenuItem();
			this.contextMenuItemEditDB = new System.Windows.Forms.MenuItem();
			this.contextMenuItemRemoveDb = new System.Windows.Forms.MenuItem();
			this.tabScheduledTasks = new System.Windows.Forms.TabPage();
			this.ToolbarTask = new System.Windows.Forms.ToolBar();
			this.editTask = new System.Windows.Forms.ToolBarButton();
			this.disableTask = new System.Windows.Forms.ToolBarButton();
			this.executeTask = new System.Windows.Forms.ToolBarButton();
			this.getHelpTasks = new System.Windows.Forms.ToolBarButton();
			this.lvTasks = new System.Windows.Forms.ListView();
			this.taskID = new System.Windows.Forms.ColumnHeader();
			this.taskName = new System.Windows.Forms.ColumnHeader();
			this.nextRun = new System.Windows.Forms.ColumnHeader();
			this.colEnabled = new System.Windows.Forms.ColumnHeader();
			this.contextMenuTask = new System.Windows.Forms.ContextMenu();
			this.menuItemAdd = new System.Windows.Forms.MenuItem();
			this.menuItemEditTask = new System.Windows.Forms.MenuItem();
			this.menuItemDisableTask = new System.Windows.Forms.MenuItem();
			this.menuItemExecuteTask = new System.Windows.Forms.MenuItem();
			this.tabImages = new System.Windows.Forms.ImageList(this.components);
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItemFile = new System.Windows.Forms.MenuItem();
			this.menuItemNew = new System.Windows.Forms.MenuItem();
			this.menuItemClose = new System.Windows.Forms.MenuItem();
			this.menuItemView = new System.Windows.Forms.MenuItem();
			this.menuItemDBs = new System.Windows.Forms.MenuItem();
			this.menuItemSTasks = new System.Windows.Forms.MenuItem();
			this.menuItemTools = new System.Windows.Forms.MenuItem();
			this.menuItemOptions = new System.Windows.Forms.MenuItem();
			this.menuItemHelp = new System.Windows.Forms.MenuItem();
			this.menuItemHelpLicKey = new System.Windows.Forms.MenuItem();
			this.menuItemHelpContents = new System.Windows.Forms.MenuItem();
			this.menuItemHelpAbout = new System.Windows.Forms.MenuItem();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.tabControl1.SuspendLayout();
			this.tabDatabases.SuspendLayout();
			this.tabScheduledTasks.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right) 
				| System.Windows.Forms.AnchorStyles.Top)));
			this.tabControl1.Controls.Add(this.tabDatabases);
			this.tabControl1.Controls.Add(this.tabScheduledTasks);
			this.tabControl1.HotTrack = true;
			this.tabControl1.ImageList = this.tabImages;
			this.tabControl1.Location = new System.Drawing.Point(5, 8);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(684, 448);
			this.tabControl1.TabIndex = 1;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tabDatabases
			// 
			this.tabDatabases.BackColor = System.Drawing.SystemColors.ControlLight;
			this.tabDatabases.Controls.Add(this.lblEnterLicenseLink);
			this.tabDatabases.Controls.Add(this.lblBuyLink);
			this.tabDatabases.Controls.Add(this.lblTrialMessage);
			this.tabDatabases.Controls.Add(this.toolbarDB);
			this.tabDatabases.Controls.Add(this.lvDatabases);
			this.tabDatabases.ImageIndex = 0;
			this.tabDatabases.Location = new System.Drawing.Point(4, 23);
			this.tabDatabases.Name = "tabDatabases";
			this.tabDatabases.Size = new System.Drawing.Size(676, 421);
			this.tabDatabases.TabIndex = 0;
			this.tabDatabases.Text = "Databases";
			// 
			// lblEnterLicenseLink
			// 
			this.lblEnterLicenseLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblEnterLicenseLink.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblEnterLicenseLink.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblEnterLicenseLink.ForeColor = System.Drawing.Color.Blue;
			this.lblEnterLicenseLink.Location = new System.Drawing.Point(544, 16);
			this.lblEnterLicenseLink.Name = "lblEnterLicenseLink";
			this.lblEnterLicenseLink.Size = new System.Drawing.Size(112, 16);
			this.lblEnterLicenseLink.TabIndex = 5;
			this.lblEnterLicenseLink.Text = "Enter License Key";
			this.lblEnterLicenseLink.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblEnterLicenseLink.Visible = false;
			this.lblEnterLicenseLink.Click += new System.EventHandler(this.lblEnterLicenseLink_Click);
			// 
			// lblBuyLink
			// 
			this.lblBuyLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblBuyLink.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblBuyLink.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblBuyLink.ForeColor = System.Drawing.Color.Blue;
			this.lblBuyLink.Location = new System.Drawing.Point(424, 16);
			this.lblBuyLink.Name = "lblBuyLink";
			this.lblBuyLink.Size = new System.Drawing.Size(112, 16);
			this.lblBuyLink.TabIndex = 4;
			this.lblBuyLink.Text = "Buy License Key";
			this.lblBuyLink.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblBuyLink.Visible = false;
			this.lblBuyLink.Click += new System.EventHandler(this.lblBuyLink_Click);
			// 
			// lblTrialMessage
			// 
			this.lblTrialMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblTrialMessage.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblTrialMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTrialMessage.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblTrialMessage.Location = new System.Drawing.Point(424, 0);
			this.lblTrialMessage.Name = "lblTrialMessage";
			this.lblTrialMessage.Size = new System.Drawing.Size(240, 16);
			this.lblTrialMessage.TabIndex = 3;
			this.lblTrialMessage.Text = "Trial Mode: 10 days remaining.";
			this.lblTrialMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblTrialMessage.Visible = false;
			// 
			// toolbarDB
			// 
			this.toolbarDB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.toolbarDB.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolbarDB.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						  this.newDB,
																						  this.editDB,
																						  this.deleteDatabase,
																						  this.getHelpDBs});
			this.toolbarDB.Cursor = System.Windows.Forms.Cursors.Default;
			this.toolbarDB.Divider = false;
			this.toolbarDB.Dock = System.Windows.Forms.DockStyle.None;
			this.toolbarDB.DropDownArrows = true;
			this.toolbarDB.ImageList = this.toolbarImages;
			this.toolbarDB.Location = new System.Drawing.Point(0, 8);
			this.toolbarDB.Name = "toolbarDB";
			this.toolbarDB.ShowToolTips = true;
			this.toolbarDB.Size = new System.Drawing.Size(676, 26);
			this.toolbarDB.TabIndex = 2;
			this.toolbarDB.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			this.toolbarDB.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolbarDB_ButtonClick);
			// 
			// newDB
			// 
			this.newDB.ImageIndex = 0;
			this.newDB.Text = "Add Database";
			// 
			// editDB
			// 
			this.editDB.Enabled = false;
			this.editDB.ImageIndex = 1;
			this.editDB.Text = "Edit Database";
			// 
			// deleteDatabase
			// 
			this.deleteDatabase.Enabled = false;
			this.deleteDatabase.ImageIndex = 2;
			this.deleteDatabase.Text = "Remove Database";
			// 
			// getHelpDBs
			// 
			this.getHelpDBs.ImageIndex = 4;
			this.getHelpDBs.Text = "Help";
			// 
			// toolbarImages
			// 
			this.toolbarImages.ImageSize = new System.Drawing.Size(16, 16);
			this.toolbarImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolbarImages.ImageStream")));
			this.toolbarImages.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// lvDatabases
			// 
			this.lvDatabases.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right) 
				| System.Windows.Forms.AnchorStyles.Top)));
			this.lvDatabases.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.DBID,
																						  this.DBName,
																						  this.DBLocation});
			this.lvDatabases.ContextMenu = this.contextMenuDB;
			this.lvDatabases.FullRowSelect = true;
			this.lvDatabases.GridLines = true;
			this.lvDatabases.Location = new System.Drawing.Point(0, 40);
			this.lvDatabases.MultiSelect = false;
			this.lvDatabases.Name = "lvDatabases";
			this.lvDatabases.Size = new System.Drawing.Size(676, 380);
			this.lvDatabases.TabIndex = 1;
			this.lvDatabases.View = System.Windows.Forms.View.Details;
			this.lvDatabases.DoubleClick += new System.EventHandler(this.lvDatabases_DoubleClick);
			this.lvDatabases.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvDatabases_ColumnClick);
			this.lvDatabases.SelectedIndexChanged += new System.EventHandler(this.lvDatabases_SelectedIndexChanged);
			// 
			// DBID
			// 
			this.DBID.Text = "DBID";
			this.DBID.Width = 0;
			// 
			// DBName
			// 
			this.DBName.Text = "Database Name";
			this.DBName.Width = 208;
			// 
			// DBLocation
			// 
			this.DBLocation.Text = "Location";
			this.DBLocation.Width = 259;
			// 
			// contextMenuDB
			// 
			this.contextMenuDB.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.contextMenuItemAddDB,
																						  this.contextMenuItemEditDB,
																						  this.contextMenuItemRemoveDb});
			// 
			// contextMenuItemAddDB
			// 
			this.contextMenuItemAddDB.Index = 0;
			this.contextMenuItemAddDB.Text = "Add Database";
			this.contextMenuItemAddDB.Click += new System.EventHandler(this.contextMenuItemAddDB_Click);
			// 
			// contextMenuItemEditDB
			// 
			this.contextMenuItemEditDB.Index = 1;
			this.contextMenuItemEditDB.Text = "Edit Database";
			this.contextMenuItemEditDB.Click += new System.EventHandler(this.contextMenuItemEditDB_Click);
			// 
			// contextMenuItemRemoveDb
			// 
			this.contextMenuItemRemoveDb.Index = 2;
			this.contextMenuItemRemoveDb.Text = "Remove Database";
			this.contextMenuItemRemoveDb.Click += new System.EventHandler(this.contextMenuItemRemoveDb_Click);
			// 
			// tabScheduledTasks
			// 
			this.tabScheduledTasks.BackColor = System.Drawing.SystemColors.ControlLight;
			this.tabScheduledTasks.Controls.Add(this.ToolbarTask);
			this.tabScheduledTasks.Controls.Add(this.lvTasks);
			this.tabScheduledTasks.ImageIndex = 1;
			this.tabScheduledTasks.Location = new System.Drawing.Point(4, 23);
			this.tabScheduledTasks.Name = "tabScheduledTasks";
			this.tabScheduledTasks.Size = new System.Drawing.Size(676, 421);
			this.tabScheduledTasks.TabIndex = 1;
			this.tabScheduledTasks.Text = "Scheduled Tasks";
			// 
			// ToolbarTask
			// 
			this.ToolbarTask.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ToolbarTask.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.ToolbarTask.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																							this.editTask,
																							this.disableTask,
																							this.executeTask,
																							this.getHelpTasks});
			this.ToolbarTask.Divider = false;
			this.ToolbarTask.Dock = System.Windows.Forms.DockStyle.None;
			this.ToolbarTask.DropDownArrows = true;
			this.ToolbarTask.ImageList = this.toolbarImages;
			this.ToolbarTask.Location = new System.Drawing.Point(0, 8);
			this.ToolbarTask.Name = "ToolbarTask";
			this.ToolbarTask.ShowToolTips = true;
			this.ToolbarTask.Size = new System.Drawing.Size(672, 26);
			this.ToolbarTask.TabIndex = 3;
			this.ToolbarTask.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			this.ToolbarTask.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.ToolbarTask_ButtonClick);
			// 
			// editTask
			// 
			this.editTask.Enabled = false;
			this.editTask.ImageIndex = 1;
			this.editTask.Text = "Edit Task";
			// 
			// disableTask
			// 
			this.disableTask.Enabled = false;
			this.disableTask.ImageIndex = 2;
			this.disableTask.Text = "Disable Task";
			this.disableTask.Visible = false;
			// 
			// executeTask
			// 
			this.executeTask.Enabled = false;
			this.executeTask.ImageIndex = 3;
			this.executeTask.Text = "Execute Task";
			// 
			// getHelpTasks
			// 
			this.getHelpTasks.ImageIndex = 4;
			this.getHelpTasks.Text = "Help";
			// 
			// lvTasks
			// 
			this.lvTasks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right) 
				| System.Windows.Forms.AnchorStyles.Top)));
			this.lvTasks.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.taskID,
																					  this.taskName,
																					  this.nextRun,
																					  this.colEnabled});
			this.lvTasks.ContextMenu = this.contextMenuTask;
			this.lvTasks.FullRowSelect = true;
			this.lvTasks.GridLines = true;
			this.lvTasks.Location = new System.Drawing.Point(0, 40);
			this.lvTasks.Name = "lvTasks";
			this.lvTasks.Size = new System.Drawing.Size(672, 389);
			this.lvTasks.TabIndex = 0;
			this.lvTasks.View = System.Windows.Forms.View.Details;
			this.lvTasks.DoubleClick += new System.EventHandler(this.lvTasks_DoubleClick);
			this.lvTasks.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvTasks_ColumnClick);
			this.lvTasks.SelectedIndexChanged += new System.EventHandler(this.lvTasks_SelectedIndexChanged);
			// 
			// taskID
			// 
			this.taskID.Text = "TaskID";
			this.taskID.Width = 0;
			// 
			// taskName
			// 
			this.taskName.Text = "Task Name";
			this.taskName.Width = 231;
			// 
			// nextRun
			// 
			this.nextRun.Text = "Next Run";
			this.nextRun.Width = 274;
			// 
			// colEnabled
			// 
			this.colEnabled.Text = "Enabled";
			// 
			// contextMenuTask
			// 
			this.contextMenuTask.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.menuItemAdd,
																							this.menuItemEditTask,
																							this.menuItemDisableTask,
																							this.menuItemExecuteTask});
			// 
			// menuItemAdd
			// 
			this.menuItemAdd.Index = 0;
			this.menuItemAdd.Text = "Add Task";
			this.menuItemAdd.Click += new System.EventHandler(this.menuItemAdd_Click);
			// 
			// menuItemEditTask
			// 
			this.menuItemEditTask.Index = 1;
			this.menuItemEditTask.Text = "Edit Task";
			this.menuItemEditTask.Click += new System.EventHandler(this.menuItemEditTask_Click);
			// 
			// menuItemDisableTask
			// 
			this.menuItemDisableTask.Index = 2;
			this.menuItemDisableTask.Text = "Disable Task";
			this.menuItemDisableTask.Visible = false;
			this.menuItemDisableTask.Click += new System.EventHandler(this.menuItemDisableTask_Click);
			// 
			// menuItemExecuteTask
			// 
			this.menuItemExecuteTask.Index = 3;
			this.menuItemExecuteTask.Text = "Execute Task";
			this.menuItemExecuteTask.Click += new System.EventHandler(this.menuItemExecuteTask_Click);
			// 
			// tabImages
			// 
			this.tabImages.ImageSize = new System.Drawing.Size(16, 16);
			this.tabImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("tabImages.ImageStream")));
			this.tabImages.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// statusBar1
			// 
			this.statusBar1.Location = new System.Drawing.Point(0, 459);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						  this.statusBarPanel1});
			this.statusBar1.ShowPanels = true;
			this.statusBar1.Size = new System.Drawing.Size(696, 22);
			this.statusBar1.TabIndex = 2;
			// 
			// statusBarPanel1
			// 
			this.statusBarPanel1.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.statusBarPanel1.Width = 680;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItemFile,
																					  this.menuItemView,
																					  this.menuItemTools,
																					  this.menuItemHelp});
			// 
			// menuItemFile
			// 
			this.menuItemFile.Index = 0;
			this.menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItemNew,
																					  this.menuItemClose});
			this.menuItemFile.Text = "&File";
			// 
			// menuItemNew
			// 
			this.menuItemNew.Index = 0;
			this.menuItemNew.Text = "&New...";
			this.menuItemNew.Click += new System.EventHandler(this.menuItemNew_Click);
			// 
			// menuItemClose
			// 
			this.menuItemClose.Index = 1;
			this.menuItemClose.Text = "&Close";
			this.menuItemClose.Click += new System.EventHandler(this.menuItemClose_Click);
			// 
			// menuItemView
			// 
			this.menuItemView.Index = 1;
			this.menuItemView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItemDBs,
																					  this.menuItemSTasks});
			this.menuItemView.Text = "&View";
			// 
			// menuItemDBs
			// 
			this.menuItemDBs.Index = 0;
			this.menuItemDBs.Text = "&Databases";
			this.menuItemDBs.Click += new System.EventHandler(this.menuItemDBs_Click);
			// 
			// menuItemSTasks
			// 
			this.menuItemSTasks.Index = 1;
			this.menuItemSTasks.Text = "&Scheduled Tasks";
			this.menuItemSTasks.Click += new System.EventHandler(this.menuItemSTasks_Click);
			// 
			// menuItemTools
			// 
			this.menuItemTools.Index = 2;
			this.menuItemTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItemOptions});
			this.menuItemTools.Text = "&Tools";
			// 
			// menuItemOptions
			// 
			this.menuItemOptions.Index = 0;
			this.menuItemOptions.Text = "&Options...";
			this.menuItemOptions.Click += new System.EventHandler(this.menuItemOptions_Click);
			// 
			// menuItemHelp
			// 
			this.menuItemHelp.Index = 3;
			this.menuItemHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItemHelpLicKey,
																					  this.menuItemHelpContents,
																					  this.menuItemHelpAbout});
			this.menuItemHelp.Text = "&Help";
			// 
			// menuItemHelpLicKey
			// 
			this.menuItemHelpLicKey.Index = 0;
			this.menuItemHelpLicKey.Text = "&Enter License Key...";
			this.menuItemHelpLicKey.Click += new System.EventHandler(this.menuItemHelpLicKey_Click);
			// 
			// menuItemHelpContents
			// 
			this.menuItemHelpContents.Index = 1;
			this.menuItemHelpContents.Text = "&Contents";
			this.menuItemHelpContents.Click += new System.EventHandler(this.menuItemHelpContents_Click);
			// 
			// menuItemHelpAbout
			// 
			this.menuItemHelpAbout.Index = 2;
			this.menuItemHelpAbout.Text = "&About Digital DBA";
			this.menuItemHelpAbout.Click += new System.EventHandler(this.menuItemHelpAbout_Click);
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.ImageIndex = 0;
			this.toolBarButton1.Text = "Add Database";
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.ImageIndex = 1;
			this.toolBarButton2.Text = "Edit Database";
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.ImageIndex = 2;
			this.toolBarButton3.Text = "Delete Database";
			// 
			// frmMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.ControlLight;
			this.ClientSize = new System.Drawing.Size(696, 481);
			this.Controls.Add(this.statusBar1);
			this.Controls.Add(this.tabControl1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.Name = "frmMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Digital DBA";
			this.SizeChanged += new System.EventHandler(this.SetColumnWidths);
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.tabControl1.ResumeLayout(false);
			this.tabDatabases.ResumeLayout(false);
			this.tabScheduledTasks.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		// The main entry point for the application.
		[STAThread]
		static void Main() 
		{
			// Any exception escaping startup or the message loop is logged and Main then returns,
			// which ends the program.
			try
			{
				// See if we are already running
				string myProcess = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
				System.Diagnostics.Process[] myProcesses = System.Diagnostics.Process.GetProcessesByName(myProcess);
				// GetUpperBound(0) is the count minus one, so a value above zero means at least
				// two processes share this name, this one included.
				if(myProcesses.GetUpperBound(0) > 0)
				{
					MessageBox.Show("An instance of this application is already running.  To open the main form, double-click the icon in the task bar (near the windows system clock).", "Running in task bar", MessageBoxButtons.OK, MessageBoxIcon.Information);
					Application.Exit();
				}
				else
				{
					// A never-initialized license is turned into a trial before the application
					// context is built, so code that reads CurrentLicense later sees a trial
					// rather than the Uninitialized type.
					if (License.LicenseManager.CurrentLicense.Type == LicenseType.Uninitialized) {
						License.LicenseManager.InitializeTrialLicense();
					}

					DigitalDBAApplicationContext dbaAppContext = new DigitalDBAApplicationContext();

					Application.Run(dbaAppContext);
				}
			}
			catch(Exception ex)
			{
				ExceptionLogger.Log(ex);
			}
		}

		public void TaskList_TaskAdded(object sender, EventArgs e)
		{
			LoadTaskView();
		}

		public void TaskList_TaskUpdated(object sender, EventArgs e)
		{
			// Blocks the calling thread for 50 ms before the task list is read again.
			System.Threading.Thread.Sleep(50);
			LoadTaskView();
		}

		public void TaskList_TaskRemoved(object sender, EventArgs e)
		{
			LoadTaskView();
		}

		public void MDBList_MDBAdded(object sender, EventArgs e)
		{
			LoadDatabaseView();
		}

		public void MDBList_MDBRemoved(object sender, EventArgs e)
		{
			LoadDatabaseView();
		}

		public void MDBList_MDBUpdated(object sender, EventArgs e)
		{
			LoadDatabaseView();
		}

		public void task_Started(object sender, EventArgs e)
		{
			try
			{
				// The cast throws if the sender is not an ITask; the empty catch then leaves the
				// status bar unchanged.
				ITask t = (ITask) sender;
				statusBarPanel1.Text =  "Executing task: " + t.TaskName;
				// Update repaints the status bar at once, so the text shows even if the task's
				// work keeps the message loop busy right after this handler returns.
				this.statusBar1.Update();
			}
			catch(Exception)
			{
			}
		}

		public void task_Completed(object sender, EventArgs e)
		{
			try
			{
				// With no scheduled task the status bar is left blank, as at start. NextTask sorts the
				// list, so it is read once.
				ITask next = TaskList.NextTask;
				statusBarPanel1.Text = "";
				if (next != null)
					statusBarPanel1.Text =  "Next task: " + next.TaskName + " will begin at " + next.DueDate.ToString();
			}
			catch(Exception)
			{
			}
		}

		public void task_Aborted(object sender, EventArgs e)
		{
			try
			{
				// Same pattern as task_Started: a sender that is not an ITask is ignored through
				// the empty catch.
				ITask t = (ITask) sender;
				statusBarPanel1.Text =  "Task: " + t.TaskName + " was aborted due to an unexpected error.";
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Text is chosen by type: an expired Demo shows "Expired.", a live Demo its day count,
		/// Invalid a key message. Any other non-Full type keeps whatever text the label already
		/// had. All three controls are then shown, and a Full license hides them again, so the
		/// checks must stay in this order.
		/// </summary>
		private void CheckLicense(object sender, System.EventArgs e) {
			License.License license = License.LicenseManager.CurrentLicense;

			if (license.Type == LicenseType.Demo && license.Expired) {
				lblTrialMessage.Text = "Trial Mode: Expired.";
			}
			if (license.Type == LicenseType.Demo && !license.Expired) {
				lblTrialMessage.Text = "Trial Mode: " + license.DaysRemaining + " days remaining.";
			}

			if (license.Type == LicenseType.Invalid) {
				lblTrialMessage.Text = "Invalid license key.";
			}

			lblTrialMessage.Visible = true;
			lblBuyLink.Visible = true;
			lblEnterLicenseLink.Visible = true;

			if (license.Type == LicenseType.Full) {
				lblTrialMessage.Visible = false;
				lblBuyLink.Visible = false;
				lblEnterLicenseLink.Visible = false;
			}
		}

		private void OnIdle(object sender, EventArgs e)
		{
			// Whenever idle, enable/disable certain toolbar buttons
			try
			{
				// Edit and Remove follow the database selection, and Edit, Disable and Execute the
				// task selection. Add and Help stay enabled.
				if(toolbarDB.Buttons.Count > 0 && ToolbarTask.Buttons.Count > 0)
				{

					editDB.Enabled = lvDatabases.SelectedItems.Count > 0;
					deleteDatabase.Enabled = lvDatabases.SelectedItems.Count > 0;

					editTask.Enabled = lvTasks.SelectedItems.Count > 0;
					disableTask.Enabled = lvTasks.SelectedItems.Count > 0;
					executeTask.Enabled = lvTasks.SelectedItems.Count > 0;
				}
			}
			catch(Exception ex)
			{
				ExceptionLogger.Log(ex);
			}
		}

		private void LoadDatabaseView()
		{
			try
			{
				lvDatabases.BeginUpdate();
				// The list is cleared and refilled rather than patched, so every added, removed or
				// updated event costs a full rebuild of the rows.
				lvDatabases.Items.Clear();
				foreach(MDB mdb in MDBList.MDBs)
				{
					// The first column holds the ID, which is hidden by its zero width. EditDB and
					// RemoveDB read it back with Convert.ToInt32, so it must stay first and
					// numeric. Each row is added whole, so a sorted list places it by its own texts.
					lvDatabases.Items.Add(new ListViewItem(new string[] { mdb.MDBID.ToString(), mdb.DBName, mdb.PhysicalFile.FullName }));
				}

				// Colors are reapplied after the fill because row positions, and so the odd/even
				// pattern, depend on the current sort.
				AlternateListViewColors(ref lvDatabases);
				lvDatabases.EndUpdate();
			}
			catch(Exception ex)
			{
				ExceptionLogger.Log(ex);
			}
		}

		private void SetDBViewColumnWidth()
		{
			// Gives Location the space left after Database Name, less 5 pixels; for example a
			// 676-wide list with a 208-wide name column gets a 463-wide Location column.
			DBLocation.Width = lvDatabases.Width - DBName.Width - 5;
		}

		private void SetTasksViewColumnWidth()
		{
			// Same rule for tasks: Task Name takes what Next Run, Enabled and a 5-pixel margin
			// leave over.
			taskName.Width = lvTasks.Width - nextRun.Width - colEnabled.Width - 5;
		}

		/// <summary>
		/// Hooked to the form's SizeChanged, so the stretching column follows every resize of the
		/// window.
		/// </summary>
		private void SetColumnWidths(object sender, System.EventArgs e)
		{
			SetTasksViewColumnWidth();
			SetDBViewColumnWidth();
		}

		private void LoadTaskView()
		{
			try
			{
				lvTasks.BeginUpdate();
				lvTasks.Items.Clear();
				foreach(ITask t in TaskList.Tasks)
				{
					// As with databases, the hidden first column carries the task ID that
					// EditTask, DisableTask and ExecuteTask parse back; Enabled is shown as the
					// bool's text, True or False.
					lvTasks.Items.Add(new ListViewItem(new string[] { t.TaskID.ToString(), t.TaskName, t.DueDate.ToString(), t.Enabled.ToString() }));

					// Hook into the task's events once: a reload meets the same tasks again, and
					// tasks added or read since have none of these handlers yet.
					t.Start -= new EventHandler(task_Started);
					t.Start += new EventHandler(task_Started);
					t.Complete -= new EventHandler(task_Completed);
					t.Complete += new EventHandler(task_Completed);
					t.Abort -= new EventHandler(task_Aborted);
					t.Abort += new EventHandler(task_Aborted);
				}

				AlternateListViewColors(ref lvTasks);
				lvTasks.EndUpdate();
			}
			catch(Exception ex)
			{
				ExceptionLogger.Log(ex);
			}
		}

		/// <summary>
		/// Stripes rows by their current position: index 0 White, 1 ControlLight, 2 White and so
		/// on. The list is passed by ref, but only its items are changed.
		/// </summary>
		private void AlternateListViewColors(ref ListView lV)
		{
			try
			{
				lV.BeginUpdate();
				int i = 0;
				Color alternateColor = System.Drawing.Color.White;
				Color color = System.Drawing.Color.FromKnownColor(KnownColor.ControlLight);
				foreach(ListViewItem lvti in lV.Items)
				{
					if((i % 2) != 0)
					{						
						lvti.BackColor = color;
					}
					else
					{
						lvti.BackColor = alternateColor;
					}
					i++;
				}
				lV.EndUpdate();
			}
			catch(Exception ex)
			{
				ExceptionLogger.Log(ex);
			}
		}

		private void frmMain_Load(object sender, System.EventArgs e)
		{

		}

		#region DB view stuff
		private void lvDatabases_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void lvDatabases_DoubleClick(object sender, System.EventArgs e)
		{
			this.EditDB();
		}

		private void lvDatabases_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			try
			{
				// Determine whether the column is the same as the last column clicked.
				if (e.Column != sortColumn) 
				{
					// Set the sort column to the new column.
					sortColumn = e.Column;
					// Set the sort order to ascending by default.		
					lvDatabases.Sorting = SortOrder.Ascending;
				} 
				else 
				{
					// Determine what the last sort order was and change it.
					if (lvDatabases.Sorting == SortOrder.Ascending)
						lvDatabases.Sorting = SortOrder.Descending;
					else
						lvDatabases.Sorting = SortOrder.Ascending;
				}
				// Call the sort method to manually sort.
				lvDatabases.Sort();
				// Set the ListViewItemSorter property to a new ListViewItemComparer object.
				lvDatabases.ListViewItemSorter = new ListViewItemComparer(e.Column, lvDatabases.Sorting);

				// A sort moves rows, so the stripes are laid down again to stay alternating.
				AlternateListViewColors(ref lvDatabases);

			}
			catch(Exception ex)
			{
				ExceptionLogger.Log(ex);
			}
		}

		private void lvTasks_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void toolbarDB_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Buttons are told apart by their Text, so renaming a button in the designer without
			// changing the matching case here leaves that button doing nothing.
			switch (e.Button.Text)
			{
				case "Add Database":
					this.AddDB();
					break;

				case "Edit Database":
					this.EditDB();
					break;

				case "Remove Database":
					this.RemoveDB();
					break;

				case "Help":
					// Opens the help page found in the Help folder beside the executable through
					// the shell's default handler.
					string path = Application.StartupPath + "\\Help\\index.htm";
					System.Diagnostics.Process.Start(path);
					break;					
			}
		}

		private void contextMenuItemAddDB_Click(object sender, System.EventArgs e)
		{
			AddDB();
		}

		private void contextMenuItemEditDB_Click(object sender, System.EventArgs e)
		{
			EditDB();
		}

		private void contextMenuItemRemoveDb_Click(object sender, System.EventArgs e)
		{
			RemoveDB();
		}

		private void AddDB()
		{
			// Opens the dialog empty in Add mode; the list is redrawn through the MDBAdded event,
			// not by this method.
			AddMDB frmAdd = new AddMDB();
			frmAdd.FormMode = FormMode.Add;
			frmAdd.ShowDialog();
		}

		private void EditDB()
		{
			// The context menu opens with no row selected too; then there is nothing to edit.
			if (lvDatabases.SelectedItems.Count == 0)
				return;
			// SelectedItems[0].Text is the first column, the hidden MDB ID; the dialog gets the
			// MDB found by that ID and is put in Edit mode.
			AddMDB frmAdd = new AddMDB(MDBList.GetMDBByID( Convert.ToInt32(lvDatabases.SelectedItems[0].Text)));
			frmAdd.FormMode = FormMode.Edit;
			frmAdd.ShowDialog();
		}

		private void RemoveDB()
		{
			// The database is removed only after Yes. The list is redrawn by the MDBRemoved
			// handler, not here. With no row selected there is nothing to remove.
			if (lvDatabases.SelectedItems.Count == 0)
				return;
			if(MessageBox.Show("Are you sure you want to remove this database?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// The hidden ID column is parsed back to look up the MDB object that RemoveMDB
				// takes.
				MDBList.RemoveMDB(MDBList.GetMDBByID( Convert.ToInt32(lvDatabases.SelectedItems[0].Text)));
				// Its tasks went with it from Config.mdb; reading them again stops them here too.
				TaskList.LoadFromConfigFile();
				LoadTaskView();
			}
		}
		#endregion

		#region Task view stuff

		private void ToolbarTask_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Dispatch by button Text, as for the database toolbar.
			switch (e.Button.Text)
			{
				case "Add Task":
					AddTask();
					break;

				case "Edit Task":
					EditTask();
					break;
				
				case "Disable Task":
					DisableTask();
					break;

				case "Execute Task":
					ExecuteTask();
					break;

				case "Help":
					string path = Application.StartupPath + "\\Help\\index.htm";
					System.Diagnostics.Process.Start(path);
					break;
			}
		}

		private void AddTask()
		{
			// Adding a task opens the same dialog in Add mode as adding a database does.
			AddMDB frmAdd = new AddMDB();
			frmAdd.FormMode = FormMode.Add;
			frmAdd.ShowDialog();
		}

		private void EditTask()
		{
			// Tasks are edited in the same AddMDB dialog, given the ITask found by the hidden ID
			// column; with no row selected there is nothing to edit.
			if (lvTasks.SelectedItems.Count == 0)
				return;
			// Here the dialog's constructor receives an ITask rather than an MDB.
			AddMDB frmAdd = new AddMDB(TaskList.GetTaskByID( Convert.ToInt32(lvTasks.SelectedItems[0].Text)));
			frmAdd.FormMode = FormMode.Edit;
			frmAdd.ShowDialog();
		}

		private void DisableTask()
		{
			try
			{
				// With no row selected the indexer throws; the catch shows the message and logs
				// it.
				ITask t = TaskList.GetTaskByID(Convert.ToInt32(lvTasks.SelectedItems[0].Text));
				t.Enabled = false;
				// The change is handed to TaskList.Update; the list view is redrawn by the
				// TaskUpdated handler.
				TaskList.Update(t);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
				ExceptionLogger.Log(ex);
			}
		}

		private void ExecuteTask()
		{
			try
			{
				ITask t = TaskList.GetTaskByID(Convert.ToInt32(lvTasks.SelectedItems[0].Text));
				// Runs on the calling thread, the UI thread here, and raises the task's Start,
				// Complete or Abort events that drive the status bar.
				t.Execute();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
				ExceptionLogger.Log(ex);
			}
		}

		private void lvTasks_DoubleClick(object sender, System.EventArgs e)
		{
			this.EditTask();
		}

		private void menuItemAdd_Click(object sender, System.EventArgs e)
		{
			AddTask();
		}

		private void menuItemEditTask_Click(object sender, System.EventArgs e)
		{
			EditTask();
		}

		private void menuItemDisableTask_Click(object sender, System.EventArgs e)
		{
			DisableTask();
		}

		private void menuItemExecuteTask_Click(object sender, System.EventArgs e)
		{
			ExecuteTask();
		}
		
		/// <summary>
		/// Sorts list rows by one column and direction; both column-click handlers assign a new
		/// instance with the clicked column and the list's Sorting value.
		/// </summary>
		private class ListViewItemComparer : System.Collections.IComparer
		{
			private int col;
			private SortOrder order;
			public ListViewItemComparer()
			{
				col = 0;
				order = SortOrder.Ascending;
			}
			public ListViewItemComparer(int column, SortOrder order)
			{
				col = column;
				this.order = order;
			}
			public int Compare(object x, object y)
			{
				// Null rows are rejected with ArgumentNullException, checking y before x.
				if(y == null)
				{
					throw(new System.ArgumentNullException("y"));
				}

				if(x == null)
				{
					throw(new System.ArgumentNullException("x"));
				}

				int returnVal= 0;

				// comparing date times?
				try
				{
					// Dates are tried first so the Next Run column sorts by time rather than by
					// text; if either cell fails to parse, the string branch below takes over.
					DateTime d1 = DateTime.Parse(((ListViewItem)x).SubItems[col].Text);					
					DateTime d2 = DateTime.Parse(((ListViewItem)y).SubItems[col].Text);
					returnVal = DateTime.Compare(d1, d2);
				}
				// comparing strings
				catch
				{
					try
					{
						// Text such as "Backup" against "Compact" compares below zero, so Backup
						// sorts first in ascending order. The Enabled column's True and False also
						// fail the date parse and land here.
						returnVal = String.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text);
					}
					catch(Exception)
					{
						// Any failure here, such as a column index past a row's cells, counts as x
						// before y.
						returnVal = -1;
					}
				}

				// hold onto the sort direction && inverse for descending
				if (order == SortOrder.Descending)
				{
					// Negating turns the ascending result into descending; the Backup/Compact
					// example above becomes positive, so Compact comes first.
					returnVal *= -1;
				}

				return returnVal;
			}
		}
		#endregion

		private void menuItemHelpAbout_Click(object sender, System.EventArgs e)
		{
			frmAbout about = new frmAbout();
			about.ShowDialog();
		}

		private void menuItemDBs_Click(object sender, System.EventArgs e)
		{
			tabControl1.SelectedTab = this.tabDatabases;
		}

		private void menuItemSTasks_Click(object sender, System.EventArgs e)
		{
			tabControl1.SelectedTab = this.tabScheduledTasks;
		}

		private void menuItemNew_Click(object sender, System.EventArgs e)
		{
			AddDB();
		}

		private void menuItemClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void menuItem7_Click(object sender, System.EventArgs e)
		{
		}

		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		private void lvTasks_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// Same toggle as the database list, tracked in its own taskSortColumn, so each list
			// keeps its own column and direction.
			try
			{
				// Determine whether the column is the same as the last column clicked.
				if (e.Column != taskSortColumn) 
				{
					// Set the sort column to the new column.
					taskSortColumn = e.Column;
					// Set the sort order to ascending by default.		
					lvTasks.Sorting = SortOrder.Ascending;
				} 
				else 
				{
					// Determine what the last sort order was and change it.
					if (lvTasks.Sorting == SortOrder.Ascending)
						lvTasks.Sorting = SortOrder.Descending;
					else
						lvTasks.Sorting = SortOrder.Ascending;
				}
				// Call the sort method to manually sort.
				lvTasks.Sort();
				// Set the ListViewItemSorter property to a new ListViewItemComparer object.
				lvTasks.ListViewItemSorter = new ListViewItemComparer(e.Column, lvTasks.Sorting);

				AlternateListViewColors(ref lvTasks);

			}
			catch(Exception ex)
			{
				ExceptionLogger.Log(ex);
			}
		}

		private void menuItemHelpLicKey_Click(object sender, System.EventArgs e) {
			EnterLicense el = new EnterLicense();
			el.ShowDialog();
		}

		private void lblEnterLicenseLink_Click(object sender, System.EventArgs e) {
			// Reuses the menu handler so the link and Help > Enter License Key open the same
			// dialog.
			menuItemHelpLicKey_Click(null, null);
		}

		private void lblBuyLink_Click(object sender, System.EventArgs e) {
			// Opens the purchase page in the default browser through the shell.
			System.Diagnostics.Process.Start("http://www.vendor-shop.example/purchase/digitaldba");
		}

		private void menuItemOptions_Click(object sender, System.EventArgs e) {
			// The Options dialog is modal; the main form waits until it closes.
			SetOption so = new SetOption();
			so.ShowDialog();
		}

		private void menuItemHelpContents_Click(object sender, System.EventArgs e) {
			// Same help page as the toolbar Help buttons.
			string path = Application.StartupPath + "\\Help\\index.htm";
			System.Diagnostics.Process.Start(path);
		}

	}
}
