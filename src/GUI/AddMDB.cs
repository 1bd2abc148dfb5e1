/*
 * Windows Forms dialog that adds or edits one Access database entry together with its three
 * scheduled tasks (backup, monitor check, compact and repair) and a success and a failure
 * notification rule for each task. The MDB constructor and the task constructor load the stored
 * tasks from TaskList and copy them into the controls, setting FormLoaded last so that loading
 * leaves every dirty flag clear. The default constructor fills defaults instead. User edits raise
 * per-section dirty flags, and the Validating handlers disable OK while a validated box holds bad
 * text. On OK the Fill methods copy control values back into the MDB, task and rule objects, which
 * are added as new in Add mode or, in Edit mode, updated only for the sections whose flag is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Timers;
using System.Threading;
using System.Windows.Forms;
using System.Security.Permissions;
using DigitalDBA.Utility;
using DigitalDBA.Notification;

namespace DigitalDBA.GUI
{
	public class AddMDB : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtDBPassword;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label lblHintTitle;
        private System.Windows.Forms.Label lblHintDetail;
        /// <summary>
        /// The database entry being added or edited. The two data constructors replace it with the
        /// object they are given or with the task's AccessDB. FillMDB then writes the screen values
        /// into whatever object is held here.
        /// </summary>
        private MDB mdb = new MDB();
        /// <summary>
        /// The three task objects start as new named tasks for Add mode. The data constructors
        /// overwrite all three with the tasks TaskList finds for the database, looked up by full
        /// type name.
        /// </summary>
        private Task.CheckMDBTask checkmdbtask = new DigitalDBA.Task.CheckMDBTask("Check");
        private Task.BackupMDBTask backupmdbtask = new DigitalDBA.Task.BackupMDBTask("Backup");
        private Task.CompactMDBTask compactmdbtask = new DigitalDBA.Task.CompactMDBTask("Compact");
        /// <summary>
        /// Six rule slots, one success and one failure rule per task. Only the
        /// Fill*NotificationRule methods assign them, from GetNotificationRule or
        /// NotificationRuleBuilder, just before btnOK_Click adds or updates them.
        /// </summary>
        private DigitalDBA.Notification.NotificationRule monitorsuccessnotificationrule = new NotificationRule();
        private DigitalDBA.Notification.NotificationRule monitorfailurenotificationrule = new NotificationRule();
        private DigitalDBA.Notification.NotificationRule backupsuccessnotificationrule = new NotificationRule();
        private DigitalDBA.Notification.NotificationRule backupfailurenotificationrule = new NotificationRule();
        private DigitalDBA.Notification.NotificationRule compactsuccessnotificationrule = new NotificationRule();
        private DigitalDBA.Notification.NotificationRule compactfailurenotificationrule = new NotificationRule();
        private System.Windows.Forms.TextBox txtDBFilePath;
        private System.Windows.Forms.TextBox txtDBName;
        private System.Windows.Forms.TextBox txtWkgpFilePath;
        private System.Windows.Forms.TextBox txtWkgpUserName;
        private System.Windows.Forms.TextBox txtWkgpUserPassword;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btnBrowseDB;
        private System.Windows.Forms.Button btnBrowseWorkgroup;
        private System.Windows.Forms.Button btnTestConnection;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// Backing field of FormMode. It is read by AddMDB_Load, GetNotificationRule, each
        /// Fill*NotificationRule method and btnOK_Click.
        /// </summary>
        private FormMode formmode;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.Button btnExecute;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtFrequency;
        private System.Windows.Forms.ComboBox cboPeriod;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.GroupBox groupBox12;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.GroupBox groupBox14;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.GroupBox groupBox15;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.GroupBox groupBox16;
        private System.Windows.Forms.GroupBox groupBox17;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TabPage tabPageMonitor;
        private System.Windows.Forms.TabPage tabPageBackup;
        private System.Windows.Forms.TabPage tabPageCompactAndRepair;
        private System.Windows.Forms.TabPage tabPageDatabaseInformation;
        private System.Windows.Forms.GroupBox groupBoxMonitorTestExecution;
        private System.Windows.Forms.GroupBox groupBoxMonitorTaskSchedule;
        private System.Windows.Forms.CheckBox chkMonitorDatabase;
        private GroupBox groupBoxMonitorTaskOptions;
        private System.Windows.Forms.GroupBox groupBoxMonitorNotifications;
        private System.Windows.Forms.CheckBox chkBackupDatabase;
        private System.Windows.Forms.CheckBox chkCompactAndRepair;
        private System.Windows.Forms.TextBox txtBackupCopies;
        private System.Windows.Forms.TextBox txtBackupLocation;
        private System.Windows.Forms.TextBox txtBackupFrequency;
        private System.Windows.Forms.ComboBox cboBackupPeriod;
        private System.Windows.Forms.DateTimePicker dtBackupDate;
        private System.Windows.Forms.DateTimePicker dtBackupTime;
        private System.Windows.Forms.TextBox txtCompactFrequency;
        private System.Windows.Forms.ComboBox cboCompactPeriod;
        private System.Windows.Forms.DateTimePicker dtCompactStartDate;
        private System.Windows.Forms.DateTimePicker dtCompactStartTime;
        private System.Windows.Forms.Button btnBrowseDirectory;
        private System.Windows.Forms.TextBox txtMonitorSuccessNotify;
        private System.Windows.Forms.TextBox txtMonitorFailureNotify;
        private System.Windows.Forms.CheckBox chkRepairIfCorrupt;
        private Button btnTestMonitorSuccessNotification;
        private Button btnTestMonitorFailureNotification;
        private Button btnExecuteBackup;
        private Button btnBackupNotifySuccess;
        private Button btnBackupNotifyFailure;
        private TextBox txtBackupNotifyFailure;
        private Button btnExecuteCompact;
        private Button btnCompactNotifySuccess;
        private Button btnCompactNotifyFailure;
        private TextBox txtCompactNotifySuccess;
        private TextBox txtCompactNotifyFailure;
        private ErrorProvider errorProvider1;
        /// <summary>
        /// The boxes whose text failed validation. OK is enabled again only when none is left.
        /// </summary>
        private System.Collections.Hashtable invalidBoxes = new System.Collections.Hashtable();
        /// <summary>
        /// Set only at the end of the data constructors. Until then each set*Dirty handler ignores
        /// its event, so the TextChanged and CheckedChanged events raised while the Fill methods
        /// load controls do not count as user edits. The default constructor never sets it, and the
        /// Add path of btnOK_Click does not read the dirty flags.
        /// </summary>
        private bool FormLoaded = false;
        private CheckBox chkOnMonitorFailure;
        private CheckBox chkOnMonitorSuccessNotify;
        /// <summary>
        /// One dirty flag per saved section. In Edit mode btnOK_Click fills and saves a section
        /// only when its flag is true, so a section nobody touched keeps its stored values.
        /// DatabaseDirty also covers the repair checkbox and the backup location and copy count,
        /// because FillMDB stores those on the MDB rather than on a task.
        /// </summary>
        private bool DatabaseDirty = false;
        private bool MonitorDirty = false;
        private bool CompactDirty = false;
        private bool BackupDirty = false;
        /// <summary>
        /// Notification flags are split by task and outcome, so editing one recipient box or its
        /// checkbox refreshes and updates just that one rule.
        /// </summary>
        private bool MonitorSuccessNotificationDirty = false;
        private bool MonitorFailureNotificationDirty = false;
        private bool BackupSuccessNotificationDirty = false;
        private bool BackupFailureNotificationDirty = false;
        private bool CompactSuccessNotificationDirty = false;
        private bool CompactFailureNotificationDirty = false;
        private CheckBox chkOnCompactSuccessNotify;
        private CheckBox chkOnCompactFailureNotify;
        private CheckBox chkOnBackupSuccess;
        private CheckBox chkOnBackupFailure;
        private TextBox txtBackupNotifySuccess;
        private ImageList imageList1;
        private Label lblErrorHelp;
        private Label lblEnableBackupOption;
        private Label lblEnableMonitor;
        private Label lblEnableCompactRepair;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Used for Add mode. LoadComboBoxes must run before SetDefaultValues, because the
        /// SelectedIndex assignments there need the list items to exist.
        /// </summary>
        public AddMDB()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            LoadComboBoxes();
            SetDefaultValues();
		}

        /// <summary>
        /// Opens an existing database for editing. Any exception after the null check is logged and
        /// swallowed, so the form can still appear with only the steps that ran before the failure
        /// applied.
        /// </summary>
        public AddMDB(MDB mdb)
        {
            if (mdb == null) throw new ArgumentNullException("mdb");
            try
            {
                InitializeComponent();

                this.mdb = mdb;

                // Each lookup passes the full type name and casts the result. The Fill*Form calls
                // below read these tasks, so the lookups have to come first.
                compactmdbtask = (DigitalDBA.Task.CompactMDBTask)DigitalDBA.Task.TaskList.GetTaskByDatabaseAndType(this.mdb, "DigitalDBA.Task.CompactMDBTask");
                backupmdbtask = (DigitalDBA.Task.BackupMDBTask)DigitalDBA.Task.TaskList.GetTaskByDatabaseAndType(this.mdb, "DigitalDBA.Task.BackupMDBTask");
                checkmdbtask = (DigitalDBA.Task.CheckMDBTask)DigitalDBA.Task.TaskList.GetTaskByDatabaseAndType(this.mdb, "DigitalDBA.Task.CheckMDBTask");

                // The period items must exist before the Fill methods set SelectedItem to a stored
                // period.
                LoadComboBoxes();
                FillForm();
                FillMonitorForm();
                FillBackupForm();
                FillCompactForm();
                // Set last, so that the events raised while filling do not set any dirty flag.
                FormLoaded = true;
            }
            catch (Exception ex) { ExceptionLogger.Log(ex); }                
        }

        /// <summary>
        /// Opens the edit form from a task. The task's runtime type picks the tab to show, and its
        /// AccessDB supplies the database. All three tasks are then looked up as in the MDB
        /// constructor, so every tab is filled whichever task was passed.
        /// </summary>
        public AddMDB(Task.ITask task)
        {
            if (task == null) throw new ArgumentNullException("task");
            try
            {
                InitializeComponent();
                // Matches on the full type name string. A task of any other type leaves the tab
                // control on its designer default, the database information tab.
                switch (task.GetType().ToString())
                {
                    case "DigitalDBA.Task.BackupMDBTask":
                        tabControl1.SelectedTab = tabPageBackup;
                        break;
                    case "DigitalDBA.Task.CheckMDBTask":
                        tabControl1.SelectedTab = tabPageMonitor;
                        break;
                    case "DigitalDBA.Task.CompactMDBTask":
                        tabControl1.SelectedTab = tabPageCompactAndRepair;
                        break;
                }

                // Beyond its type and AccessDB, the passed task object is not used. The task of
                // the same type is fetched again from TaskList below.
                mdb = task.AccessDB;

                compactmdbtask = (DigitalDBA.Task.CompactMDBTask)DigitalDBA.Task.TaskList.GetTaskByDatabaseAndType(mdb, "DigitalDBA.Task.CompactMDBTask");
                backupmdbtask = (DigitalDBA.Task.BackupMDBTask)DigitalDBA.Task.TaskList.GetTaskByDatabaseAndType(mdb, "DigitalDBA.Task.BackupMDBTask");
                checkmdbtask = (DigitalDBA.Task.CheckMDBTask)DigitalDBA.Task.TaskList.GetTaskByDatabaseAndType(mdb, "DigitalDBA.Task.CheckMDBTask");

                LoadComboBoxes();
                FillForm();
                FillMonitorForm();
                FillBackupForm();
                FillCompactForm();
                FormLoaded = true;
            }
            catch (Exception ex) { ExceptionLogger.Log(ex); }

        }

       

        /// <summary>
        /// Adds the three periods to each of the three period lists in the order Days, Hours,
        /// Minutes. SetDefaultValues selects by index, so index 0 is Days and index 2 is Minutes,
        /// and reordering these lines changes those defaults. The Count guards keep a second call
        /// from adding duplicates. The items are TimePeriod values, which lets the Fill methods
        /// select by a stored Period and cast SelectedItem straight back.
        /// </summary>
        private void LoadComboBoxes()
        {
            if (this.cboCompactPeriod.Items.Count < 1)
            {
                this.cboCompactPeriod.Items.Add(TimePeriod.Days);
                this.cboCompactPeriod.Items.Add(TimePeriod.Hours);
                this.cboCompactPeriod.Items.Add(TimePeriod.Minutes);
            }
            if (this.cboBackupPeriod.Items.Count < 1)
            {
                this.cboBackupPeriod.Items.Add(TimePeriod.Days);
                this.cboBackupPeriod.Items.Add(TimePeriod.Hours);
                this.cboBackupPeriod.Items.Add(TimePeriod.Minutes);
            }
            if (this.cboPeriod.Items.Count < 1)
            {
                this.cboPeriod.Items.Add(TimePeriod.Days);
                this.cboPeriod.Items.Add(TimePeriod.Hours);
                this.cboPeriod.Items.Add(TimePeriod.Minutes);
            }
        }

        #region Data Fill methods
        /// <summary>
        /// Copies the stored MDB properties into the database tab and the backup options box.
        /// NumberOfBackups is shown as its decimal string, and FillMDB converts it back on save.
        /// </summary>
        private void FillForm()
        {
            try
            {
                this.txtDBFilePath.Text = mdb.PhysicalFile.FullName;
                this.txtDBName.Text = mdb.DBName;
                this.txtWkgpFilePath.Text = mdb.WorkGroupFile;
                this.txtWkgpUserName.Text = mdb.WorkGroupUser;
                this.txtWkgpUserPassword.Text = mdb.WorkGroupUserPassword;
                this.txtDBPassword.Text = mdb.DBPassword;
                this.chkRepairIfCorrupt.Checked = mdb.AutoRepair;
                this.txtBackupCopies.Text = mdb.NumberOfBackups.ToString();
                this.txtBackupLocation.Text = mdb.BackupLocation;
            }
            catch (Exception ex) { ExceptionLogger.Log(ex); }
        }

        /// <summary>
        /// Loads the compact tab from compactmdbtask's schedule and from its two rules. An
        /// exception at any step is logged, and the steps after it are skipped.
        /// </summary>
        private void FillCompactForm()
        {
            try
            {
                this.chkCompactAndRepair.Checked = this.compactmdbtask.Enabled;
                this.dtCompactStartDate.Value = compactmdbtask.TaskSchedule.StartDate;
                this.dtCompactStartTime.Value = compactmdbtask.TaskSchedule.StartTime;
                this.txtCompactFrequency.Text = compactmdbtask.TaskSchedule.Frequency.ToString();
                this.cboCompactPeriod.SelectedItem = compactmdbtask.TaskSchedule.Period;
                chkCompactAndRepair_CheckedChanged(null, null);

                // Rule index 0 is read as the success rule and index 1 as the failure rule, the
                // same positions GetNotificationRule uses when saving.
                this.FillNotificationFields(this.compactmdbtask, this.txtCompactNotifySuccess, this.chkOnCompactSuccessNotify, 0);
                this.FillNotificationFields(this.compactmdbtask, this.txtCompactNotifyFailure, this.chkOnCompactFailureNotify, 1);
            }
            catch (Exception ex) { ExceptionLogger.Log(ex); }
        }

        /// <summary>
        /// Same pattern as FillCompactForm, for the backup tab. The backup location comes from the
        /// MDB rather than the task, because FillMDB is what saves it.
        /// </summary>
        private void FillBackupForm()
        {
            try
            {
                this.chkBackupDatabase.Checked = this.backupmdbtask.Enabled;
                this.dtBackupDate.Value = backupmdbtask.TaskSchedule.StartDate;
                this.dtBackupTime.Value = backupmdbtask.TaskSchedule.StartTime;
                this.cboBackupPeriod.SelectedItem = backupmdbtask.TaskSchedule.Period;
                this.txtBackupFrequency.Text = backupmdbtask.TaskSchedule.Frequency.ToString();
                this.txtBackupLocation.Text = this.mdb.BackupLocation;
                this.chkBackupDatabase_CheckedChanged(null, null);

                FillNotificationFields(this.backupmdbtask, this.txtBackupNotifySuccess, this.chkOnBackupSuccess, 0);
                FillNotificationFields(this.backupmdbtask, this.txtBackupNotifyFailure, this.chkOnBackupFailure, 1);
            }
            catch (Exception ex) { ExceptionLogger.Log(ex); }
        }

        /// <summary>
        /// The monitor tab has no start date or time pickers. It shows only the enabled state,
        /// frequency, period and the two rules.
        /// </summary>
        private void FillMonitorForm()
        {
            try
            {
                this.chkMonitorDatabase.Checked = this.checkmdbtask.Enabled;
                this.txtFrequency.Text = this.checkmdbtask.TaskSchedule.Frequency.ToString();
                this.cboPeriod.SelectedItem = this.checkmdbtask.TaskSchedule.Period;
                this.chkMonitorDatabase_CheckedChanged(null, null);

                this.FillNotificationFields(this.checkmdbtask, this.txtMonitorSuccessNotify, this.chkOnMonitorSuccessNotify, 0);
                this.FillNotificationFields(this.checkmdbtask, this.txtMonitorFailureNotify, this.chkOnMonitorFailure, 1);
            }
            catch (Exception ex) { ExceptionLogger.Log(ex); }
        }

        #region Notification Rule Functions
        /// <summary>
        /// In Edit mode, returns the task's stored rule: position 0 for "Success" and position 1
        /// for "Failure". In Add mode, or for any other ruleType string, it returns a new empty
        /// NotificationRule. The Add branch of each caller then replaces that with a built rule
        /// anyway.
        /// </summary>
        private NotificationRule GetNotificationRule(Task.ITask task, string ruleType)
        {
            NotificationRule notificationrule = new NotificationRule();

            if (this.FormMode == FormMode.Edit)
            {
                if (ruleType == "Success")
                {
                    notificationrule = (NotificationRule)task.NotificationRules[0];
                }
                else if (ruleType == "Failure")
                {
                    notificationrule = (NotificationRule)task.NotificationRules[1];
                }
            }
            return notificationrule;
        }
        /// <summary>
        /// Shows one rule in a recipient box and checkbox when the task has a rule at ruleIndex.
        /// Otherwise both controls are left as they are. Recipients are appended to the box's
        /// current text, so the box is expected to be empty.
        /// </summary>
        private void FillNotificationFields(Task.ITask task, TextBox tb, CheckBox cb, int ruleIndex)
        {
            try
            {
                if (task.NotificationRules.Count > ruleIndex)
                {
                    // Each recipient is followed by ", ". With recipients r1 and r2 the box reads
                    // "r1, r2, " after the loop.
                    foreach (string r in ((NotificationRule)task.NotificationRules[ruleIndex]).Recipients)
                    {
                        tb.Text = tb.Text + r + ", ";
                    }
                    // The trailing separator is cut only when at least one recipient was written,
                    // so "r1, r2, " becomes "r1, r2". With no recipients, no separator was added
                    // and the text is not cut.
                    if (((NotificationRule)task.NotificationRules[ruleIndex]).Recipients.Length > 0)
                    {
                        tb.Text = tb.Text.Remove(tb.Text.Length - 2, 2);
                    }
                    cb.Checked = ((NotificationRule)task.NotificationRules[ruleIndex]).Enabled;
                }
            }
            catch (Exception ex) { ExceptionLogger.Log(ex); }
        }
        #endregion


        #endregion

        #region Destination Object Fill Methods
        /// <summary>
        /// Copies the database tab into this.mdb. A non-numeric backup copy count throws at the
        /// conversion, and then Secure below is not updated; its box is validated as the
        /// frequencies are, so such a count disables OK.
        /// </summary>
        private void FillMDB()
        {
            try
            {
                this.mdb.AutoRepair = this.chkRepairIfCorrupt.Checked;
                this.mdb.FilePath = this.txtDBFilePath.Text;
                this.mdb.DBName = this.txtDBName.Text;
                this.mdb.WorkGroupFile = this.txtWkgpFilePath.Text;
                this.mdb.WorkGroupUser = this.txtWkgpUserName.Text;
                this.mdb.WorkGroupUserPassword = this.txtWkgpUserPassword.Text;
                this.mdb.DBPassword = this.txtDBPassword.Text;
                // An empty database password switches database security off, and any non-empty
                // text switches it on.
                this.mdb.DBSecurity = this.txtDBPassword.Text.Length > 0;
                this.mdb.BackupLocation = this.txtBackupLocation.Text;
                // Empty text throws here as well, since only NullToZero maps empty text to 0.
                this.mdb.NumberOfBackups = Convert.ToInt32(this.txtBackupCopies.Text);

                // Workgroup security counts as on only when both the workgroup file and the user
                // name are filled. A password alone, or a file with no user name, gives Secure
                // false.
                if (txtWkgpFilePath.Text.Length > 0 && txtWkgpUserName.Text.Length > 0)
                {
                    mdb.Secure = true;
                }
                else
                {
                    mdb.Secure = false;
                }
            }
            catch (Exception ex) { ExceptionLogger.Log(ex); }
        }

        /// <summary>
        /// Copies the compact tab into compactmdbtask. The task name is built from mdb.DBName, so
        /// FillMDB has to run first for a newly typed name to appear in it.
        /// </summary>
        private void FillCompactTask()
        {
            try
            {

                compactmdbtask.AccessDB = this.mdb;
                compactmdbtask.TaskName = "Compact " + mdb.DBName;
                compactmdbtask.Enabled = this.chkCompactAndRepair.Checked;
                // Empty frequency text becomes 0, and unparsable text is logged and also becomes
                // 0, so a bad entry does not stop the method here.
                compactmdbtask.TaskSchedule.Frequency = NullToZero(txtCompactFrequency.Text);
                // With no period selected, the cast of a null item throws. The exception is
                // logged, and the start date and time below keep their previous values.
                compactmdbtask.TaskSchedule.Period = (TimePeriod)cboCompactPeriod.SelectedItem;
                compactmdbtask.TaskSchedule.StartDate = this.dtCompactStartDate.Value.Date;
                // Joins the date picker's day with the time picker's time of day: day D at
                // midnight plus 02:00:00 gives D at 02:00. Whatever date the time picker itself
                // holds is dropped.
                compactmdbtask.TaskSchedule.StartTime = compactmdbtask.TaskSchedule.StartDate.Date + this.dtCompactStartTime.Value.TimeOfDay;
            }
            catch (Exception ex) { ExceptionLogger.Log(ex); }
        }

        /// <summary>
        /// Backup counterpart of FillCompactTask, with the same rules for name, frequency, period
        /// and start time.
        /// </summary>
        private void FillBackupTask()
        {
            try
            {
                backupmdbtask.AccessDB = this.mdb;
                backupmdbtask.TaskName = "Backup " + mdb.DBName;
                backupmdbtask.Enabled = this.chkBackupDatabase.Checked;
                backupmdbtask.TaskSchedule.Frequency = NullToZero(txtBackupFrequency.Text);
                backupmdbtask.TaskSchedule.Period = (TimePeriod)cboBackupPeriod.SelectedItem;
                backupmdbtask.TaskSchedule.StartDate = this.dtBackupDate.Value.Date;
                backupmdbtask.TaskSchedule.StartTime = backupmdbtask.TaskSchedule.StartDate.Date + this.dtBackupTime.Value.TimeOfDay;
            }
            catch (Exception ex) { ExceptionLogger.Log(ex); }
        }

        /// <summary>
        /// Copies the enabled state, frequency and period into checkmdbtask, which is named from
        /// mdb.DBName like the other two tasks.
        /// </summary>
        private void FillMonitorTask()
        {
            try
            {
                checkmdbtask.AccessDB = this.mdb;
                checkmdbtask.TaskName = "Monitor " + mdb.DBName;
                checkmdbtask.TaskSchedule.Frequency = NullToZero(txtFrequency.Text);
                checkmdbtask.TaskSchedule.Period = (TimePeriod)cboPeriod.SelectedItem;
                checkmdbtask.Enabled = chkMonitorDatabase.Checked;
                checkmdbtask.TaskSchedule.StartDate = this.dtCompactStartDate.Value.Date;
                checkmdbtask.TaskSchedule.StartTime = compactmdbtask.TaskSchedule.StartDate.Date + this.dtCompactStartTime.Value.TimeOfDay;
            }
            catch (Exception ex) { ExceptionLogger.Log(ex); }
        }

        /// <summary>
        /// Builds or refreshes the monitor success rule. In Edit mode it starts from the task's
        /// stored rule at position 0. In Add mode it is replaced by a rule that
        /// NotificationRuleBuilder builds for checkmdbtask with result Ok. In both cases the
        /// checkbox and recipient box are then written over it.
        /// </summary>
        private void FillMonitorSuccessNotificationRule()
        {
            try
            {

                this.monitorsuccessnotificationrule = GetNotificationRule(this.checkmdbtask, "Success");

                if (this.FormMode == FormMode.Add)
                {
                    // The builder is addressed through its type rather than an instance, so Task
                    // and TaskResult are both set immediately before each Build call.
                    NotificationRuleBuilder.Task = this.checkmdbtask;
                    NotificationRuleBuilder.TaskResult = Task.TaskResultValue.Ok;
                    this.monitorsuccessnotificationrule = NotificationRuleBuilder.Build();
                }

                this.monitorsuccessnotificationrule.Enabled = this.chkOnMonitorSuccessNotify.Checked;
                // Split keeps any spaces after the commas, so "r1, r2" stores "r1" and " r2". An
                // empty box stores a single empty string.
                this.monitorsuccessnotificationrule.Recipients = this.txtMonitorSuccessNotify.Text.Split(',');
            }
            catch (Exception ex) { ExceptionLogger.Log(ex); }
        }

        /// <summary>
        /// Same as the success version, but it uses stored position 1 and builder result Error.
        /// </summary>
        private void FillMonitorFailureNotificationRule()
        {
            try
            {
                this.monitorfailurenotificationrule = GetNotificationRule(this.checkmdbtask, "Failure");

                if (this.FormMode == FormMode.Add)
                {
                    NotificationRuleBuilder.Task = this.checkmdbtask;
                    NotificationRuleBuilder.TaskResult = Task.TaskResultValue.Error;
                    this.monitorfailurenotificationrule = NotificationRuleBuilder.Build();
                }

                this.monitorfailurenotificationrule.Enabled = this.chkOnMonitorFailure.Checked;
                this.monitorfailurenotificationrule.Recipients = this.txtMonitorFailureNotify.Text.Split(',');
            }
            catch (Exception ex) { ExceptionLogger.Log(ex); }
        }

        /// <summary>
        /// Compact failure rule: stored position 1 in Edit mode, or result Error from the builder
        /// in Add mode. The compact failure checkbox and recipient box are then written over it.
        /// </summary>
        private void FillCompactFailureNotificationRule()
        {
            try
            {

                this.compactfailurenotificationrule = GetNotificationRule(this.compactmdbtask, "Failure");

                if (this.FormMode == FormMode.Add)
                {
                    NotificationRuleBuilder.Task = this.compactmdbtask;
                    NotificationRuleBuilder.TaskResult = Task.TaskResultValue.Error;
                    this.compactfailurenotificationrule = NotificationRuleBuilder.Build();
                }

                this.compactfailurenotificationrule.Enabled = this.chkOnCompactFailureNotify.Checked;
                this.compactfailurenotificationrule.Recipients = this.txtCompactNotifyFailure.Text.Split(',');
            }
            catch (Exception ex) { ExceptionLogger.Log(ex); }
        }

        /// <summary>
        /// Compact success rule: stored position 0 in Edit mode, or result Ok from the builder for
        /// compactmdbtask in Add mode.
        /// </summary>
        private void FillCompactSuccessNotificationRule()
        {
            try
            {
                this.compactsuccessnotificationrule = GetNotificationRule(this.compactmdbtask, "Success");

                if (this.FormMode == FormMode.Add)
                {
                    NotificationRuleBuilder.Task = this.compactmdbtask;
                    NotificationRuleBuilder.TaskResult = Task.TaskResultValue.Ok;
                    this.compactsuccessnotificationrule = NotificationRuleBuilder.Build();
                }

                this.compactsuccessnotificationrule.Enabled = this.chkOnCompactSuccessNotify.Checked;
                this.compactsuccessnotificationrule.Recipients = this.txtCompactNotifySuccess.Text.Split(',');
            }
            catch (Exception ex) { ExceptionLogger.Log(ex); }
        }

        /// <summary>
        /// Backup failure rule: stored position 1 in Edit mode, or result Error from the builder
        /// for backupmdbtask in Add mode.
        /// </summary>
        private void FillBackupFailureNotificationRule()
        {
            try
            {
                this.backupfailurenotificationrule = GetNotificationRule(this.backupmdbtask, "Failure");

                if (this.FormMode == FormMode.Add)
                {
                    NotificationRuleBuilder.Task = this.backupmdbtask;
                    NotificationRuleBuilder.TaskResult = Task.TaskResultValue.Error;
                    this.backupfailurenotificationrule = NotificationRuleBuilder.Build();

                }
                this.backupfailurenotificationrule.Enabled = this.chkOnBackupFailure.Checked;
                this.backupfailurenotificationrule.Recipients = this.txtBackupNotifyFailure.Text.Split(',');
            }
            catch (Exception ex) { ExceptionLogger.Log(ex); }
        }

        /// <summary>
        /// Backup success rule: stored position 0 in Edit mode, or result Ok from the builder in
        /// Add mode. The backup success checkbox and box are then applied.
        /// </summary>
        private void FillBackupSuccessNotificationRule()
        {
            try
            {
                this.backupsuccessnotificationrule = GetNotificationRule(this.backupmdbtask, "Success");

                if (this.FormMode == FormMode.Add)
                {
                    NotificationRuleBuilder.Task = this.backupmdbtask;
                    NotificationRuleBuilder.TaskResult = Task.TaskResultValue.Ok;
                    this.backupsuccessnotificationrule = NotificationRuleBuilder.Build();
                }

                this.backupsuccessnotificationrule.Enabled = this.chkOnBackupSuccess.Checked;
                this.backupsuccessnotificationrule.Recipients = this.txtBackupNotifySuccess.Text.Split(',');
            }
            catch (Exception ex) { ExceptionLogger.Log(ex); }
        }

        #endregion

        /// <summary>
        /// Add-mode starting values: backup every 1 Days, compact every 7 Days and monitor every 10
        /// Minutes, with all three tasks enabled. Compact starts at 02:00 and backup at 02:30, and
        /// the five backup copies come from the designer text of the copy count box.
        /// </summary>
        private void SetDefaultValues()
        {
            this.cboCompactPeriod.SelectedIndex = 0;
            // Index 2 is Minutes, in the order LoadComboBoxes adds the items.
            this.cboPeriod.SelectedIndex = 2;
            this.cboBackupPeriod.SelectedIndex = 0;
            this.txtBackupFrequency.Text = "1";
            this.txtCompactFrequency.Text = "7";
            this.txtFrequency.Text = "10";
            // Checking these boxes raises CheckedChanged, which enables each tab's controls. The
            // dirty setters do nothing here because FormLoaded is still false.
            this.chkCompactAndRepair.Checked = true;
            this.chkBackupDatabase.Checked = true;
            this.chkMonitorDatabase.Checked = true;
            // Parse yields today's date at that time. Only the time of day is used later, when the
            // task start time is built.
            // The invariant culture reads "AM" in any culture, also one that has no AM designator.
            this.dtCompactStartTime.Value = DateTime.Parse("2:00:00 AM", System.Globalization.CultureInfo.InvariantCulture);
            this.dtBackupTime.Value = DateTime.Parse("2:30:00 AM", System.Globalization.CultureInfo.InvariantCulture);
            // Option.DefaultBackupLocation supplies the starting folder, which the browse button
            // or typing can replace.
            this.txtBackupLocation.Text = Option.DefaultBackupLocation;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AddMDB));
            this.txtDBFilePath = new System.Windows.Forms.TextBox();
            this.btnBrowseDB = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.label2 = new System.Windows.Forms.Label();
            this.txtDBName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnBrowseWorkgroup = new System.Windows.Forms.Button();
            this.txtWkgpFilePath = new System.Windows.Forms.TextBox();
            this.txtWkgpUserName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtWkgpUserPassword = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtDBPassword = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lblHintDetail = new System.Windows.Forms.Label();
            this.lblHintTitle = new System.Windows.Forms.Label();
            this.btnTestConnection = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblHeader = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.lblErrorHelp = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageDatabaseInformation = new System.Windows.Forms.TabPage();
            this.tabPageBackup = new System.Windows.Forms.TabPage();
            this.lblEnableBackupOption = new System.Windows.Forms.Label();
            this.groupBox14 = new System.Windows.Forms.GroupBox();
            this.txtBackupCopies = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.btnBrowseDirectory = new System.Windows.Forms.Button();
            this.txtBackupLocation = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.chkBackupDatabase = new System.Windows.Forms.CheckBox();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.btnExecuteBackup = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.txtBackupNotifySuccess = new System.Windows.Forms.TextBox();
            this.txtBackupNotifyFailure = new System.Windows.Forms.TextBox();
            this.chkOnBackupSuccess = new System.Windows.Forms.CheckBox();
            this.chkOnBackupFailure = new System.Windows.Forms.CheckBox();
            this.btnBackupNotifySuccess = new System.Windows.Forms.Button();
            this.btnBackupNotifyFailure = new System.Windows.Forms.Button();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.txtBackupFrequency = new System.Windows.Forms.TextBox();
            this.cboBackupPeriod = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.dtBackupDate = new System.Windows.Forms.DateTimePicker();
            this.dtBackupTime = new System.Windows.Forms.DateTimePicker();
            this.label16 = new System.Windows.Forms.Label();
            this.tabPageMonitor = new System.Windows.Forms.TabPage();
            this.lblEnableMonitor = new System.Windows.Forms.Label();
            this.txtMonitorSuccessNotify = new System.Windows.Forms.TextBox();
            this.chkOnMonitorSuccessNotify = new System.Windows.Forms.CheckBox();
            this.chkOnMonitorFailure = new System.Windows.Forms.CheckBox();
            this.groupBoxMonitorNotifications = new System.Windows.Forms.GroupBox();
            this.txtMonitorFailureNotify = new System.Windows.Forms.TextBox();
            this.btnTestMonitorSuccessNotification = new System.Windows.Forms.Button();
            this.btnTestMonitorFailureNotification = new System.Windows.Forms.Button();
            this.groupBoxMonitorTaskOptions = new System.Windows.Forms.GroupBox();
            this.chkRepairIfCorrupt = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.chkMonitorDatabase = new System.Windows.Forms.CheckBox();
            this.groupBoxMonitorTestExecution = new System.Windows.Forms.GroupBox();
            this.btnExecute = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.groupBoxMonitorTaskSchedule = new System.Windows.Forms.GroupBox();
            this.txtFrequency = new System.Windows.Forms.TextBox();
            this.cboPeriod = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tabPageCompactAndRepair = new System.Windows.Forms.TabPage();
            this.lblEnableCompactRepair = new System.Windows.Forms.Label();
            this.chkCompactAndRepair = new System.Windows.Forms.CheckBox();
            this.groupBox15 = new System.Windows.Forms.GroupBox();
            this.btnExecuteCompact = new System.Windows.Forms.Button();
            this.label20 = new System.Windows.Forms.Label();
            this.groupBox16 = new System.Windows.Forms.GroupBox();
            this.txtCompactNotifySuccess = new System.Windows.Forms.TextBox();
            this.txtCompactNotifyFailure = new System.Windows.Forms.TextBox();
            this.chkOnCompactSuccessNotify = new System.Windows.Forms.CheckBox();
            this.chkOnCompactFailureNotify = new System.Windows.Forms.CheckBox();
            this.btnCompactNotifySuccess = new System.Windows.Forms.Button();
            this.btnCompactNotifyFailure = new System.Windows.Forms.Button();
            this.groupBox17 = new System.Windows.Forms.GroupBox();
            this.txtCompactFrequency = new System.Windows.Forms.TextBox();
            this.cboCompactPeriod = new System.Windows.Forms.ComboBox();
            this.label23 = new System.Windows.Forms.Label();
            this.dtCompactStartDate = new System.Windows.Forms.DateTimePicker();
            this.dtCompactStartTime = new System.Windows.Forms.DateTimePicker();
            this.label24 = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageDatabaseInformation.SuspendLayout();
            this.tabPageBackup.SuspendLayout();
            this.groupBox14.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.tabPageMonitor.SuspendLayout();
            this.groupBoxMonitorNotifications.SuspendLayout();
            this.groupBoxMonitorTaskOptions.SuspendLayout();
            this.groupBoxMonitorTestExecution.SuspendLayout();
            this.groupBoxMonitorTaskSchedule.SuspendLayout();
            this.tabPageCompactAndRepair.SuspendLayout();
            this.groupBox15.SuspendLayout();
            this.groupBox16.SuspendLayout();
            this.groupBox17.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtDBFilePath
            // 
            this.txtDBFilePath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDBFilePath.Location = new System.Drawing.Point(128, 19);
            this.txtDBFilePath.Name = "txtDBFilePath";
            this.txtDBFilePath.Size = new System.Drawing.Size(176, 20);
            this.txtDBFilePath.TabIndex = 0;
            this.txtDBFilePath.Text = "";
            this.txtDBFilePath.TextChanged += new System.EventHandler(this.setMDBDirty);
            this.txtDBFilePath.Enter += new System.EventHandler(this.txtDBFilePath_Enter);
            // 
            // btnBrowseDB
            // 
            this.btnBrowseDB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnBrowseDB.Location = new System.Drawing.Point(312, 17);
            this.btnBrowseDB.Name = "btnBrowseDB";
            this.btnBrowseDB.Size = new System.Drawing.Size(75, 24);
            this.btnBrowseDB.TabIndex = 1;
            this.btnBrowseDB.Text = "Browse...";
            this.btnBrowseDB.Click += new System.EventHandler(this.btnBrowseDB_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(112, 23);
            this.label1.TabIndex = 2;
            this.label1.Text = "DB File Path";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(96, 23);
            this.label2.TabIndex = 4;
            this.label2.Text = "Database Name:";
            // 
            // txtDBName
            // 
            this.txtDBName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDBName.Location = new System.Drawing.Point(128, 42);
            this.txtDBName.Name = "txtDBName";
            this.txtDBName.Size = new System.Drawing.Size(176, 20);
            this.txtDBName.TabIndex = 2;
            this.txtDBName.Text = "";
            this.txtDBName.TextChanged += new System.EventHandler(this.setMDBDirty);
            this.txtDBName.Enter += new System.EventHandler(this.txtDBName_Enter);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(9, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(152, 23);
            this.label3.TabIndex = 11;
            this.label3.Text = "Workgroup File Path";
            // 
            // btnBrowseWorkgroup
            // 
            this.btnBrowseWorkgroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnBrowseWorkgroup.Location = new System.Drawing.Point(312, 22);
            this.btnBrowseWorkgroup.Name = "btnBrowseWorkgroup";
            this.btnBrowseWorkgroup.Size = new System.Drawing.Size(75, 24);
            this.btnBrowseWorkgroup.TabIndex = 1;
            this.btnBrowseWorkgroup.Text = "Browse...";
            this.btnBrowseWorkgroup.Click += new System.EventHandler(this.btnBrowseWorkgroup_Click);
            // 
            // txtWkgpFilePath
            // 
            this.txtWkgpFilePath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtWkgpFilePath.Location = new System.Drawing.Point(128, 24);
            this.txtWkgpFilePath.Name = "txtWkgpFilePath";
            this.txtWkgpFilePath.Size = new System.Drawing.Size(176, 20);
            this.txtWkgpFilePath.TabIndex = 0;
            this.txtWkgpFilePath.Text = "";
            this.txtWkgpFilePath.TextChanged += new System.EventHandler(this.setMDBDirty);
            this.txtWkgpFilePath.Enter += new System.EventHandler(this.txtWkgpFilePath_Enter);
            // 
            // txtWkgpUserName
            // 
            this.txtWkgpUserName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtWkgpUserName.Location = new System.Drawing.Point(128, 48);
            this.txtWkgpUserName.Name = "txtWkgpUserName";
            this.txtWkgpUserName.Size = new System.Drawing.Size(176, 20);
            this.txtWkgpUserName.TabIndex = 2;
            this.txtWkgpUserName.Text = "";
            this.txtWkgpUserName.TextChanged += new System.EventHandler(this.setMDBDirty);
            this.txtWkgpUserName.Enter += new System.EventHandler(this.txtWkgpUserName_Enter);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(9, 48);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(136, 23);
            this.label4.TabIndex = 14;
            this.label4.Text = "Workgroup User Name:";
            // 
            // txtWkgpUserPassword
            // 
            this.txtWkgpUserPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtWkgpUserPassword.Location = new System.Drawing.Point(128, 72);
            this.txtWkgpUserPassword.Name = "txtWkgpUserPassword";
            this.txtWkgpUserPassword.PasswordChar = '*';
            this.txtWkgpUserPassword.Size = new System.Drawing.Size(176, 20);
            this.txtWkgpUserPassword.TabIndex = 3;
            this.txtWkgpUserPassword.Text = "";
            this.txtWkgpUserPassword.TextChanged += new System.EventHandler(this.setMDBDirty);
            this.txtWkgpUserPassword.Enter += new System.EventHandler(this.txtWkgpUserPassword_Enter);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(9, 72);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(152, 23);
            this.label5.TabIndex = 16;
            this.label5.Text = "Workgroup Password:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtWkgpUserName);
            this.groupBox2.Controls.Add(this.txtWkgpUserPassword);
            this.groupBox2.Controls.Add(this.txtWkgpFilePath);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.btnBrowseWorkgroup);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Location = new System.Drawing.Point(8, 96);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(400, 104);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Workgroup Security (MDW)";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.txtDBFilePath);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.txtDBName);
            this.groupBox3.Controls.Add(this.btnBrowseDB);
            this.groupBox3.Location = new System.Drawing.Point(8, 16);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(400, 72);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Access Database (MDB)";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtDBPassword);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Location = new System.Drawing.Point(8, 272);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(400, 56);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Database Password";
            // 
            // txtDBPassword
            // 
            this.txtDBPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDBPassword.Location = new System.Drawing.Point(128, 21);
            this.txtDBPassword.Name = "txtDBPassword";
            this.txtDBPassword.Size = new System.Drawing.Size(176, 20);
            this.txtDBPassword.TabIndex = 0;
            this.txtDBPassword.Text = "";
            this.txtDBPassword.TextChanged += new System.EventHandler(this.setMDBDirty);
            this.txtDBPassword.Enter += new System.EventHandler(this.txtDBPassword_Enter);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 21);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(96, 23);
            this.label6.TabIndex = 16;
            this.label6.Text = "Password:";
            // 
            // groupBox4
            // 
            this.groupBox4.BackColor = System.Drawing.SystemColors.Info;
            this.groupBox4.Controls.Add(this.lblHintDetail);
            this.groupBox4.Controls.Add(this.lblHintTitle);
            this.groupBox4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.groupBox4.Location = new System.Drawing.Point(485, 72);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(184, 400);
            this.groupBox4.TabIndex = 20;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Hints";
            // 
            // lblHintDetail
            // 
            this.lblHintDetail.Location = new System.Drawing.Point(8, 48);
            this.lblHintDetail.Name = "lblHintDetail";
            this.lblHintDetail.Size = new System.Drawing.Size(168, 328);
            this.lblHintDetail.TabIndex = 1;
            this.lblHintDetail.Text = "If you have questions about a field, position the cursor in the field, and look h" +
                "ere for helpful hints.";
            // 
            // lblHintTitle
            // 
            this.lblHintTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.lblHintTitle.Location = new System.Drawing.Point(8, 24);
            this.lblHintTitle.Name = "lblHintTitle";
            this.lblHintTitle.Size = new System.Drawing.Size(184, 24);
            this.lblHintTitle.TabIndex = 0;
            // 
            // btnTestConnection
            // 
            this.btnTestConnection.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTestConnection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.btnTestConnection.ForeColor = System.Drawing.Color.Black;
            this.btnTestConnection.Location = new System.Drawing.Point(248, 16);
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.Size = new System.Drawing.Size(136, 23);
            this.btnTestConnection.TabIndex = 0;
            this.btnTestConnection.Text = "Test Connection...";
            this.btnTestConnection.Click += new System.EventHandler(this.btnTestConnection_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.lblHeader);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(682, 56);
            this.panel1.TabIndex = 23;
            // 
            // lblHeader
            // 
            this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.lblHeader.ForeColor = System.Drawing.Color.Navy;
            this.lblHeader.Location = new System.Drawing.Point(8, 20);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(648, 20);
            this.lblHeader.TabIndex = 0;
            this.lblHeader.Text = "Access Database Configuration";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.lblErrorHelp);
            this.groupBox6.Controls.Add(this.btnCancel);
            this.groupBox6.Controls.Add(this.btnOK);
            this.groupBox6.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox6.Location = new System.Drawing.Point(0, 480);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(682, 48);
            this.groupBox6.TabIndex = 5;
            this.groupBox6.TabStop = false;
            // 
            // lblErrorHelp
            // 
            this.lblErrorHelp.ForeColor = System.Drawing.Color.Red;
            this.lblErrorHelp.Location = new System.Drawing.Point(8, 16);
            this.lblErrorHelp.Name = "lblErrorHelp";
            this.lblErrorHelp.Size = new System.Drawing.Size(488, 23);
            this.lblErrorHelp.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location = new System.Drawing.Point(592, 16);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            // 
            // btnOK
            // 
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOK.Location = new System.Drawing.Point(512, 16);
            this.btnOK.Name = "btnOK";
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.label7);
            this.groupBox7.Controls.Add(this.btnTestConnection);
            this.groupBox7.Location = new System.Drawing.Point(8, 208);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(400, 48);
            this.groupBox7.TabIndex = 4;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Connection Test";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 21);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(200, 23);
            this.label7.TabIndex = 22;
            this.label7.Text = "Click to test the database connection";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageDatabaseInformation);
            this.tabControl1.Controls.Add(this.tabPageBackup);
            this.tabControl1.Controls.Add(this.tabPageMonitor);
            this.tabControl1.Controls.Add(this.tabPageCompactAndRepair);
            this.tabControl1.ImageList = this.imageList1;
            this.tabControl1.Location = new System.Drawing.Point(8, 72);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(464, 400);
            this.tabControl1.TabIndex = 24;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPageDatabaseInformation
            // 
            this.tabPageDatabaseInformation.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tabPageDatabaseInformation.Controls.Add(this.groupBox3);
            this.tabPageDatabaseInformation.Controls.Add(this.groupBox2);
            this.tabPageDatabaseInformation.Controls.Add(this.groupBox7);
            this.tabPageDatabaseInformation.Controls.Add(this.groupBox1);
            this.tabPageDatabaseInformation.ImageIndex = 0;
            this.tabPageDatabaseInformation.Location = new System.Drawing.Point(4, 23);
            this.tabPageDatabaseInformation.Name = "tabPageDatabaseInformation";
            this.tabPageDatabaseInformation.Size = new System.Drawing.Size(456, 373);
            this.tabPageDatabaseInformation.TabIndex = 4;
            this.tabPageDatabaseInformation.Text = "Database Information";
            // 
            // tabPageBackup
            // 
            this.tabPageBackup.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tabPageBackup.Controls.Add(this.lblEnableBackupOption);
            this.tabPageBackup.Controls.Add(this.groupBox14);
            this.tabPageBackup.Controls.Add(this.chkBackupDatabase);
            this.tabPageBackup.Controls.Add(this.groupBox10);
            this.tabPageBackup.Controls.Add(this.groupBox11);
            this.tabPageBackup.Controls.Add(this.groupBox12);
            this.tabPageBackup.ImageIndex = 1;
            this.tabPageBackup.Location = new System.Drawing.Point(4, 23);
            this.tabPageBackup.Name = "tabPageBackup";
            this.tabPageBackup.Size = new System.Drawing.Size(456, 373);
            this.tabPageBackup.TabIndex = 1;
            this.tabPageBackup.Text = "Backup";
            // 
            // lblEnableBackupOption
            // 
            this.lblEnableBackupOption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.lblEnableBackupOption.ForeColor = System.Drawing.Color.Green;
            this.lblEnableBackupOption.Location = new System.Drawing.Point(152, 15);
            this.lblEnableBackupOption.Name = "lblEnableBackupOption";
            this.lblEnableBackupOption.Size = new System.Drawing.Size(216, 32);
            this.lblEnableBackupOption.TabIndex = 15;
            this.lblEnableBackupOption.Text = "Check this option to enable this task then set the values below.";
            // 
            // groupBox14
            // 
            this.groupBox14.Controls.Add(this.txtBackupCopies);
            this.groupBox14.Controls.Add(this.label19);
            this.groupBox14.Controls.Add(this.btnBrowseDirectory);
            this.groupBox14.Controls.Add(this.txtBackupLocation);
            this.groupBox14.Controls.Add(this.label18);
            this.groupBox14.Location = new System.Drawing.Point(16, 136);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(352, 80);
            this.groupBox14.TabIndex = 14;
            this.groupBox14.TabStop = false;
            this.groupBox14.Text = "Task Options";
            // 
            // txtBackupCopies
            // 
            this.txtBackupCopies.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBackupCopies.Location = new System.Drawing.Point(152, 48);
            this.txtBackupCopies.Name = "txtBackupCopies";
            this.txtBackupCopies.Size = new System.Drawing.Size(32, 20);
            this.txtBackupCopies.TabIndex = 14;
            this.txtBackupCopies.Text = "5";
            this.txtBackupCopies.TextChanged += new System.EventHandler(this.setMDBDirty);
            this.txtBackupCopies.Validating += new System.ComponentModel.CancelEventHandler(this.txtBackupFrequency_Validating);
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(8, 50);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(160, 17);
            this.label19.TabIndex = 15;
            this.label19.Text = "Number of backups to keep:";
            // 
            // btnBrowseDirectory
            // 
            this.btnBrowseDirectory.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnBrowseDirectory.Location = new System.Drawing.Point(280, 22);
            this.btnBrowseDirectory.Name = "btnBrowseDirectory";
            this.btnBrowseDirectory.Size = new System.Drawing.Size(64, 23);
            this.btnBrowseDirectory.TabIndex = 13;
            this.btnBrowseDirectory.Text = "Browse...";
            this.btnBrowseDirectory.Click += new System.EventHandler(this.btnBrowseDirectory_Click);
            // 
            // txtBackupLocation
            // 
            this.txtBackupLocation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBackupLocation.Location = new System.Drawing.Point(112, 24);
            this.txtBackupLocation.Name = "txtBackupLocation";
            this.txtBackupLocation.Size = new System.Drawing.Size(160, 20);
            this.txtBackupLocation.TabIndex = 11;
            this.txtBackupLocation.Text = "";
            this.txtBackupLocation.TextChanged += new System.EventHandler(this.setMDBDirty);
            this.txtBackupLocation.Enter += new System.EventHandler(this.txtBackupLocation_Enter);
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(8, 26);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(96, 17);
            this.label18.TabIndex = 12;
            this.label18.Text = "Backup Location:";
            // 
            // chkBackupDatabase
            // 
            this.chkBackupDatabase.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkBackupDatabase.Location = new System.Drawing.Point(16, 16);
            this.chkBackupDatabase.Name = "chkBackupDatabase";
            this.chkBackupDatabase.Size = new System.Drawing.Size(176, 24);
            this.chkBackupDatabase.TabIndex = 13;
            this.chkBackupDatabase.Text = "Backup this database";
            this.chkBackupDatabase.CheckedChanged += new System.EventHandler(this.chkBackupDatabase_CheckedChanged);
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.btnExecuteBackup);
            this.groupBox10.Controls.Add(this.label12);
            this.groupBox10.Location = new System.Drawing.Point(16, 312);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(352, 48);
            this.groupBox10.TabIndex = 6;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "Test Execution";
            // 
            // btnExecuteBackup
            // 
            this.btnExecuteBackup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExecuteBackup.Image = ((System.Drawing.Image)(resources.GetObject("btnExecuteBackup.Image")));
            this.btnExecuteBackup.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExecuteBackup.Location = new System.Drawing.Point(244, 16);
            this.btnExecuteBackup.Name = "btnExecuteBackup";
            this.btnExecuteBackup.Size = new System.Drawing.Size(100, 23);
            this.btnExecuteBackup.TabIndex = 0;
            this.btnExecuteBackup.Text = "Execute Task";
            this.btnExecuteBackup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExecuteBackup.Click += new System.EventHandler(this.btnExecuteBackup_Click);
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(8, 21);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(200, 23);
            this.label12.TabIndex = 22;
            this.label12.Text = "Click to execute the task:";
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.txtBackupNotifySuccess);
            this.groupBox11.Controls.Add(this.txtBackupNotifyFailure);
            this.groupBox11.Controls.Add(this.chkOnBackupSuccess);
            this.groupBox11.Controls.Add(this.chkOnBackupFailure);
            this.groupBox11.Controls.Add(this.btnBackupNotifySuccess);
            this.groupBox11.Controls.Add(this.btnBackupNotifyFailure);
            this.groupBox11.Location = new System.Drawing.Point(16, 224);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(352, 80);
            this.groupBox11.TabIndex = 5;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "Notifications";
            // 
            // txtBackupNotifySuccess
            // 
            this.txtBackupNotifySuccess.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBackupNotifySuccess.Location = new System.Drawing.Point(120, 47);
            this.txtBackupNotifySuccess.Name = "txtBackupNotifySuccess";
            this.txtBackupNotifySuccess.Size = new System.Drawing.Size(152, 20);
            this.txtBackupNotifySuccess.TabIndex = 1;
            this.txtBackupNotifySuccess.Text = "";
            this.txtBackupNotifySuccess.Validating += new System.ComponentModel.CancelEventHandler(this.txtBackupNotifySuccess_Validating);
            this.txtBackupNotifySuccess.TextChanged += new System.EventHandler(this.setBackupSuccessDirty);
            this.txtBackupNotifySuccess.Enter += new System.EventHandler(this.txtBackupNotifySuccess_Enter);
            // 
            // txtBackupNotifyFailure
            // 
            this.txtBackupNotifyFailure.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBackupNotifyFailure.Location = new System.Drawing.Point(120, 21);
            this.txtBackupNotifyFailure.Name = "txtBackupNotifyFailure";
            this.txtBackupNotifyFailure.Size = new System.Drawing.Size(152, 20);
            this.txtBackupNotifyFailure.TabIndex = 0;
            this.txtBackupNotifyFailure.Text = "";
            this.txtBackupNotifyFailure.Validating += new System.ComponentModel.CancelEventHandler(this.txtBackupNotifyFailure_Validating);
            this.txtBackupNotifyFailure.TextChanged += new System.EventHandler(this.setBackupFailureDirty);
            this.txtBackupNotifyFailure.Enter += new System.EventHandler(this.txtBackupNotifyFailure_Enter);
            // 
            // chkOnBackupSuccess
            // 
            this.chkOnBackupSuccess.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkOnBackupSuccess.Location = new System.Drawing.Point(8, 43);
            this.chkOnBackupSuccess.Name = "chkOnBackupSuccess";
            this.chkOnBackupSuccess.Size = new System.Drawing.Size(112, 24);
            this.chkOnBackupSuccess.TabIndex = 15;
            this.chkOnBackupSuccess.Text = "On success notify:";
            this.chkOnBackupSuccess.CheckedChanged += new System.EventHandler(this.setBackupSuccessDirty);
            // 
            // chkOnBackupFailure
            // 
            this.chkOnBackupFailure.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkOnBackupFailure.Location = new System.Drawing.Point(8, 19);
            this.chkOnBackupFailure.Name = "chkOnBackupFailure";
            this.chkOnBackupFailure.TabIndex = 14;
            this.chkOnBackupFailure.Text = "On failure notify:";
            this.chkOnBackupFailure.CheckedChanged += new System.EventHandler(this.setBackupFailureDirty);
            // 
            // btnBackupNotifySuccess
            // 
            this.btnBackupNotifySuccess.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBackupNotifySuccess.Image = ((System.Drawing.Image)(resources.GetObject("btnBackupNotifySuccess.Image")));
            this.btnBackupNotifySuccess.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBackupNotifySuccess.Location = new System.Drawing.Point(288, 46);
            this.btnBackupNotifySuccess.Name = "btnBackupNotifySuccess";
            this.btnBackupNotifySuccess.Size = new System.Drawing.Size(56, 23);
            this.btnBackupNotifySuccess.TabIndex = 11;
            this.btnBackupNotifySuccess.Text = "Test";
            this.btnBackupNotifySuccess.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBackupNotifySuccess.Click += new System.EventHandler(this.btnBackupNotifySuccess_Click);
            // 
            // btnBackupNotifyFailure
            // 
            this.btnBackupNotifyFailure.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBackupNotifyFailure.Image = ((System.Drawing.Image)(resources.GetObject("btnBackupNotifyFailure.Image")));
            this.btnBackupNotifyFailure.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBackupNotifyFailure.Location = new System.Drawing.Point(288, 20);
            this.btnBackupNotifyFailure.Name = "btnBackupNotifyFailure";
            this.btnBackupNotifyFailure.Size = new System.Drawing.Size(56, 23);
            this.btnBackupNotifyFailure.TabIndex = 10;
            this.btnBackupNotifyFailure.Text = "Test";
            this.btnBackupNotifyFailure.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBackupNotifyFailure.Click += new System.EventHandler(this.btnBackupNotifyFailure_Click);
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.txtBackupFrequency);
            this.groupBox12.Controls.Add(this.cboBackupPeriod);
            this.groupBox12.Controls.Add(this.label15);
            this.groupBox12.Controls.Add(this.dtBackupDate);
            this.groupBox12.Controls.Add(this.dtBackupTime);
            this.groupBox12.Controls.Add(this.label16);
            this.groupBox12.Location = new System.Drawing.Point(16, 47);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(352, 80);
            this.groupBox12.TabIndex = 4;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "Task Schedule";
            // 
            // txtBackupFrequency
            // 
            this.txtBackupFrequency.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBackupFrequency.Location = new System.Drawing.Point(112, 48);
            this.txtBackupFrequency.Name = "txtBackupFrequency";
            this.txtBackupFrequency.Size = new System.Drawing.Size(104, 20);
            this.txtBackupFrequency.TabIndex = 2;
            this.txtBackupFrequency.Text = "";
            this.txtBackupFrequency.Validating += new System.ComponentModel.CancelEventHandler(this.txtBackupFrequency_Validating);
            this.txtBackupFrequency.TextChanged += new System.EventHandler(this.setBackupDirty);
            // 
            // cboBackupPeriod
            // 
            this.cboBackupPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBackupPeriod.Location = new System.Drawing.Point(234, 48);
            this.cboBackupPeriod.Name = "cboBackupPeriod";
            this.cboBackupPeriod.Size = new System.Drawing.Size(104, 21);
            this.cboBackupPeriod.TabIndex = 3;
            this.cboBackupPeriod.SelectedIndexChanged += new System.EventHandler(this.setBackupDirty);
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(8, 48);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(104, 23);
            this.label15.TabIndex = 3;
            this.label15.Text = "Repeat every:";
            // 
            // dtBackupDate
            // 
            this.dtBackupDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtBackupDate.Location = new System.Drawing.Point(112, 24);
            this.dtBackupDate.Name = "dtBackupDate";
            this.dtBackupDate.Size = new System.Drawing.Size(104, 20);
            this.dtBackupDate.TabIndex = 0;
            this.dtBackupDate.ValueChanged += new System.EventHandler(this.setBackupDirty);
            // 
            // dtBackupTime
            // 
            this.dtBackupTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtBackupTime.Location = new System.Drawing.Point(234, 24);
            this.dtBackupTime.Name = "dtBackupTime";
            this.dtBackupTime.ShowUpDown = true;
            this.dtBackupTime.Size = new System.Drawing.Size(104, 20);
            this.dtBackupTime.TabIndex = 1;
            this.dtBackupTime.ValueChanged += new System.EventHandler(this.setBackupDirty);
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(9, 24);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(104, 23);
            this.label16.TabIndex = 0;
            this.label16.Text = "Begin this task at:";
            // 
            // tabPageMonitor
            // 
            this.tabPageMonitor.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tabPageMonitor.Controls.Add(this.lblEnableMonitor);
            this.tabPageMonitor.Controls.Add(this.txtMonitorSuccessNotify);
            this.tabPageMonitor.Controls.Add(this.chkOnMonitorSuccessNotify);
            this.tabPageMonitor.Controls.Add(this.chkOnMonitorFailure);
            this.tabPageMonitor.Controls.Add(this.groupBoxMonitorNotifications);
            this.tabPageMonitor.Controls.Add(this.groupBoxMonitorTaskOptions);
            this.tabPageMonitor.Controls.Add(this.chkMonitorDatabase);
            this.tabPageMonitor.Controls.Add(this.groupBoxMonitorTestExecution);
            this.tabPageMonitor.Controls.Add(this.groupBoxMonitorTaskSchedule);
            this.tabPageMonitor.ImageIndex = 2;
            this.tabPageMonitor.Location = new System.Drawing.Point(4, 23);
            this.tabPageMonitor.Name = "tabPageMonitor";
            this.tabPageMonitor.Size = new System.Drawing.Size(456, 373);
            this.tabPageMonitor.TabIndex = 0;
            this.tabPageMonitor.Text = "Monitor";
            // 
            // lblEnableMonitor
            // 
            this.lblEnableMonitor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.lblEnableMonitor.ForeColor = System.Drawing.Color.Green;
            this.lblEnableMonitor.Location = new System.Drawing.Point(152, 15);
            this.lblEnableMonitor.Name = "lblEnableMonitor";
            this.lblEnableMonitor.Size = new System.Drawing.Size(216, 32);
            this.lblEnableMonitor.TabIndex = 16;
            this.lblEnableMonitor.Text = "Check this option to enable this task then set the values below.";
            // 
            // txtMonitorSuccessNotify
            // 
            this.txtMonitorSuccessNotify.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMonitorSuccessNotify.Location = new System.Drawing.Point(136, 257);
            this.txtMonitorSuccessNotify.Name = "txtMonitorSuccessNotify";
            this.txtMonitorSuccessNotify.Size = new System.Drawing.Size(152, 20);
            this.txtMonitorSuccessNotify.TabIndex = 1;
            this.txtMonitorSuccessNotify.Text = "";
            this.txtMonitorSuccessNotify.Validating += new System.ComponentModel.CancelEventHandler(this.txtMonitorSuccessNotify_Validating);
            this.txtMonitorSuccessNotify.TextChanged += new System.EventHandler(this.setMonitorSuccessDirty);
            this.txtMonitorSuccessNotify.Enter += new System.EventHandler(this.txtMonitorSuccessNotify_Enter);
            // 
            // chkOnMonitorSuccessNotify
            // 
            this.chkOnMonitorSuccessNotify.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkOnMonitorSuccessNotify.Location = new System.Drawing.Point(25, 254);
            this.chkOnMonitorSuccessNotify.Name = "chkOnMonitorSuccessNotify";
            this.chkOnMonitorSuccessNotify.Size = new System.Drawing.Size(120, 24);
            this.chkOnMonitorSuccessNotify.TabIndex = 13;
            this.chkOnMonitorSuccessNotify.Text = "On success notify:";
            this.chkOnMonitorSuccessNotify.CheckedChanged += new System.EventHandler(this.setMonitorSuccessDirty);
            // 
            // chkOnMonitorFailure
            // 
            this.chkOnMonitorFailure.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkOnMonitorFailure.Location = new System.Drawing.Point(24, 228);
            this.chkOnMonitorFailure.Name = "chkOnMonitorFailure";
            this.chkOnMonitorFailure.Size = new System.Drawing.Size(112, 24);
            this.chkOnMonitorFailure.TabIndex = 12;
            this.chkOnMonitorFailure.Text = "On failure notify:";
            this.chkOnMonitorFailure.CheckedChanged += new System.EventHandler(this.setMonitorFailureDirty);
            // 
            // groupBoxMonitorNotifications
            // 
            this.groupBoxMonitorNotifications.Controls.Add(this.txtMonitorFailureNotify);
            this.groupBoxMonitorNotifications.Controls.Add(this.btnTestMonitorSuccessNotification);
            this.groupBoxMonitorNotifications.Controls.Add(this.btnTestMonitorFailureNotification);
            this.groupBoxMonitorNotifications.Location = new System.Drawing.Point(16, 208);
            this.groupBoxMonitorNotifications.Name = "groupBoxMonitorNotifications";
            this.groupBoxMonitorNotifications.Size = new System.Drawing.Size(352, 80);
            this.groupBoxMonitorNotifications.TabIndex = 14;
            this.groupBoxMonitorNotifications.TabStop = false;
            this.groupBoxMonitorNotifications.Text = "Notifications";
            // 
            // txtMonitorFailureNotify
            // 
            this.txtMonitorFailureNotify.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMonitorFailureNotify.Location = new System.Drawing.Point(120, 21);
            this.txtMonitorFailureNotify.Name = "txtMonitorFailureNotify";
            this.txtMonitorFailureNotify.Size = new System.Drawing.Size(152, 20);
            this.txtMonitorFailureNotify.TabIndex = 0;
            this.txtMonitorFailureNotify.Text = "";
            this.txtMonitorFailureNotify.Validating += new System.ComponentModel.CancelEventHandler(this.txtMonitorFailureNotify_Validating);
            this.txtMonitorFailureNotify.TextChanged += new System.EventHandler(this.setMonitorFailureDirty);
            this.txtMonitorFailureNotify.Enter += new System.EventHandler(this.txtMonitorFailureNotify_Enter);
            // 
            // btnTestMonitorSuccessNotification
            // 
            this.btnTestMonitorSuccessNotification.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTestMonitorSuccessNotification.Image = ((System.Drawing.Image)(resources.GetObject("btnTestMonitorSuccessNotification.Image")));
            this.btnTestMonitorSuccessNotification.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTestMonitorSuccessNotification.Location = new System.Drawing.Point(288, 46);
            this.btnTestMonitorSuccessNotification.Name = "btnTestMonitorSuccessNotification";
            this.btnTestMonitorSuccessNotification.Size = new System.Drawing.Size(56, 23);
            this.btnTestMonitorSuccessNotification.TabIndex = 11;
            this.btnTestMonitorSuccessNotification.Text = "Test";
            this.btnTestMonitorSuccessNotification.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTestMonitorSuccessNotification.Click += new System.EventHandler(this.btnTestMonitorSuccessNotification_Click);
            // 
            // btnTestMonitorFailureNotification
            // 
            this.btnTestMonitorFailureNotification.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTestMonitorFailureNotification.Image = ((System.Drawing.Image)(resources.GetObject("btnTestMonitorFailureNotification.Image")));
            this.btnTestMonitorFailureNotification.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTestMonitorFailureNotification.Location = new System.Drawing.Point(288, 20);
            this.btnTestMonitorFailureNotification.Name = "btnTestMonitorFailureNotification";
            this.btnTestMonitorFailureNotification.Size = new System.Drawing.Size(56, 23);
            this.btnTestMonitorFailureNotification.TabIndex = 10;
            this.btnTestMonitorFailureNotification.Text = "Test";
            this.btnTestMonitorFailureNotification.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTestMonitorFailureNotification.Click += new System.EventHandler(this.btnTestMonitorFailureNotification_Click);
            // 
            // groupBoxMonitorTaskOptions
            // 
            this.groupBoxMonitorTaskOptions.Controls.Add(this.chkRepairIfCorrupt);
            this.groupBoxMonitorTaskOptions.Controls.Add(this.label9);
            this.groupBoxMonitorTaskOptions.Location = new System.Drawing.Point(16, 128);
            this.groupBoxMonitorTaskOptions.Name = "groupBoxMonitorTaskOptions";
            this.groupBoxMonitorTaskOptions.Size = new System.Drawing.Size(352, 72);
            this.groupBoxMonitorTaskOptions.TabIndex = 13;
            this.groupBoxMonitorTaskOptions.TabStop = false;
            this.groupBoxMonitorTaskOptions.Text = "Task Options";
            // 
            // chkRepairIfCorrupt
            // 
            this.chkRepairIfCorrupt.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkRepairIfCorrupt.Location = new System.Drawing.Point(8, 40);
            this.chkRepairIfCorrupt.Name = "chkRepairIfCorrupt";
            this.chkRepairIfCorrupt.Size = new System.Drawing.Size(256, 24);
            this.chkRepairIfCorrupt.TabIndex = 11;
            this.chkRepairIfCorrupt.Text = "Attempt to repair the database";
            this.chkRepairIfCorrupt.Enter += new System.EventHandler(this.chkRepairIfCorrupt_Enter);
            this.chkRepairIfCorrupt.CheckedChanged += new System.EventHandler(this.setMDBDirty);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(8, 24);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(256, 17);
            this.label9.TabIndex = 12;
            this.label9.Text = "If corruption is found:";
            // 
            // chkMonitorDatabase
            // 
            this.chkMonitorDatabase.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkMonitorDatabase.Location = new System.Drawing.Point(16, 16);
            this.chkMonitorDatabase.Name = "chkMonitorDatabase";
            this.chkMonitorDatabase.Size = new System.Drawing.Size(152, 24);
            this.chkMonitorDatabase.TabIndex = 12;
            this.chkMonitorDatabase.Text = "Monitor this database";
            this.chkMonitorDatabase.Enter += new System.EventHandler(this.chkMonitorDatabase_Enter);
            this.chkMonitorDatabase.CheckedChanged += new System.EventHandler(this.chkMonitorDatabase_CheckedChanged);
            // 
            // groupBoxMonitorTestExecution
            // 
            this.groupBoxMonitorTestExecution.Controls.Add(this.btnExecute);
            this.groupBoxMonitorTestExecution.Controls.Add(this.label8);
            this.groupBoxMonitorTestExecution.Location = new System.Drawing.Point(16, 304);
            this.groupBoxMonitorTestExecution.Name = "groupBoxMonitorTestExecution";
            this.groupBoxMonitorTestExecution.Size = new System.Drawing.Size(352, 48);
            this.groupBoxMonitorTestExecution.TabIndex = 6;
            this.groupBoxMonitorTestExecution.TabStop = false;
            this.groupBoxMonitorTestExecution.Text = "Test Execution";
            // 
            // btnExecute
            // 
            this.btnExecute.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExecute.Image = ((System.Drawing.Image)(resources.GetObject("btnExecute.Image")));
            this.btnExecute.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExecute.Location = new System.Drawing.Point(244, 16);
            this.btnExecute.Name = "btnExecute";
            this.btnExecute.Size = new System.Drawing.Size(100, 23);
            this.btnExecute.TabIndex = 0;
            this.btnExecute.Text = "Execute Task";
            this.btnExecute.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExecute.Click += new System.EventHandler(this.btnExecute_Click);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(8, 21);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(200, 23);
            this.label8.TabIndex = 22;
            this.label8.Text = "Click to execute the task:";
            // 
            // groupBoxMonitorTaskSchedule
            // 
            this.groupBoxMonitorTaskSchedule.Controls.Add(this.txtFrequency);
            this.groupBoxMonitorTaskSchedule.Controls.Add(this.cboPeriod);
            this.groupBoxMonitorTaskSchedule.Controls.Add(this.label11);
            this.groupBoxMonitorTaskSchedule.Location = new System.Drawing.Point(16, 48);
            this.groupBoxMonitorTaskSchedule.Name = "groupBoxMonitorTaskSchedule";
            this.groupBoxMonitorTaskSchedule.Size = new System.Drawing.Size(352, 72);
            this.groupBoxMonitorTaskSchedule.TabIndex = 4;
            this.groupBoxMonitorTaskSchedule.TabStop = false;
            this.groupBoxMonitorTaskSchedule.Text = "Task Schedule";
            // 
            // txtFrequency
            // 
            this.txtFrequency.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFrequency.Location = new System.Drawing.Point(8, 40);
            this.txtFrequency.Name = "txtFrequency";
            this.txtFrequency.Size = new System.Drawing.Size(104, 20);
            this.txtFrequency.TabIndex = 2;
            this.txtFrequency.Text = "";
            this.txtFrequency.Validating += new System.ComponentModel.CancelEventHandler(this.txtFrequency_Validating);
            this.txtFrequency.TextChanged += new System.EventHandler(this.setMonitorDirty);
            this.txtFrequency.Enter += new System.EventHandler(this.txtFrequency_Enter);
            // 
            // cboPeriod
            // 
            this.cboPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPeriod.Location = new System.Drawing.Point(136, 40);
            this.cboPeriod.Name = "cboPeriod";
            this.cboPeriod.Size = new System.Drawing.Size(112, 21);
            this.cboPeriod.TabIndex = 3;
            this.cboPeriod.SelectedIndexChanged += new System.EventHandler(this.cboPeriod_SelectedIndexChanged);
            this.cboPeriod.Enter += new System.EventHandler(this.cboPeriod_Enter);
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(8, 19);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(336, 23);
            this.label11.TabIndex = 3;
            this.label11.Text = "Verify that this database is accessible every:";
            // 
            // tabPageCompactAndRepair
            // 
            this.tabPageCompactAndRepair.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tabPageCompactAndRepair.Controls.Add(this.lblEnableCompactRepair);
            this.tabPageCompactAndRepair.Controls.Add(this.chkCompactAndRepair);
            this.tabPageCompactAndRepair.Controls.Add(this.groupBox15);
            this.tabPageCompactAndRepair.Controls.Add(this.groupBox16);
            this.tabPageCompactAndRepair.Controls.Add(this.groupBox17);
            this.tabPageCompactAndRepair.ImageIndex = 3;
            this.tabPageCompactAndRepair.Location = new System.Drawing.Point(4, 23);
            this.tabPageCompactAndRepair.Name = "tabPageCompactAndRepair";
            this.tabPageCompactAndRepair.Size = new System.Drawing.Size(456, 373);
            this.tabPageCompactAndRepair.TabIndex = 2;
            this.tabPageCompactAndRepair.Text = "Compact and Repair";
            // 
            // lblEnableCompactRepair
            // 
            this.lblEnableCompactRepair.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.lblEnableCompactRepair.ForeColor = System.Drawing.Color.Green;
            this.lblEnableCompactRepair.Location = new System.Drawing.Point(200, 14);
            this.lblEnableCompactRepair.Name = "lblEnableCompactRepair";
            this.lblEnableCompactRepair.Size = new System.Drawing.Size(216, 32);
            this.lblEnableCompactRepair.TabIndex = 18;
            this.lblEnableCompactRepair.Text = "Check this option to enable this task then set the values below.";
            // 
            // chkCompactAndRepair
            // 
            this.chkCompactAndRepair.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkCompactAndRepair.Location = new System.Drawing.Point(16, 16);
            this.chkCompactAndRepair.Name = "chkCompactAndRepair";
            this.chkCompactAndRepair.Size = new System.Drawing.Size(208, 24);
            this.chkCompactAndRepair.TabIndex = 17;
            this.chkCompactAndRepair.Text = "Compact and repair this database";
            this.chkCompactAndRepair.CheckedChanged += new System.EventHandler(this.chkCompactAndRepair_CheckedChanged);
            // 
            // groupBox15
            // 
            this.groupBox15.Controls.Add(this.btnExecuteCompact);
            this.groupBox15.Controls.Add(this.label20);
            this.groupBox15.Location = new System.Drawing.Point(16, 224);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Size = new System.Drawing.Size(352, 48);
            this.groupBox15.TabIndex = 16;
            this.groupBox15.TabStop = false;
            this.groupBox15.Text = "Test Execution";
            // 
            // btnExecuteCompact
            // 
            this.btnExecuteCompact.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExecuteCompact.Image = ((System.Drawing.Image)(resources.GetObject("btnExecuteCompact.Image")));
            this.btnExecuteCompact.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExecuteCompact.Location = new System.Drawing.Point(244, 16);
            this.btnExecuteCompact.Name = "btnExecuteCompact";
            this.btnExecuteCompact.Size = new System.Drawing.Size(100, 23);
            this.btnExecuteCompact.TabIndex = 0;
            this.btnExecuteCompact.Text = "Execute Task";
            this.btnExecuteCompact.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExecuteCompact.Click += new System.EventHandler(this.btnExecuteCompact_Click);
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(8, 21);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(200, 23);
            this.label20.TabIndex = 22;
            this.label20.Text = "Click to execute the task:";
            // 
            // groupBox16
            // 
            this.groupBox16.Controls.Add(this.txtCompactNotifySuccess);
            this.groupBox16.Controls.Add(this.txtCompactNotifyFailure);
            this.groupBox16.Controls.Add(this.chkOnCompactSuccessNotify);
            this.groupBox16.Controls.Add(this.chkOnCompactFailureNotify);
            this.groupBox16.Controls.Add(this.btnCompactNotifySuccess);
            this.groupBox16.Controls.Add(this.btnCompactNotifyFailure);
            this.groupBox16.Location = new System.Drawing.Point(16, 136);
            this.groupBox16.Name = "groupBox16";
            this.groupBox16.Size = new System.Drawing.Size(352, 80);
            this.groupBox16.TabIndex = 15;
            this.groupBox16.TabStop = false;
            this.groupBox16.Text = "Notifications";
            // 
            // txtCompactNotifySuccess
            // 
            this.txtCompactNotifySuccess.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCompactNotifySuccess.Location = new System.Drawing.Point(120, 47);
            this.txtCompactNotifySuccess.Name = "txtCompactNotifySuccess";
            this.txtCompactNotifySuccess.Size = new System.Drawing.Size(152, 20);
            this.txtCompactNotifySuccess.TabIndex = 1;
            this.txtCompactNotifySuccess.Text = "";
            this.txtCompactNotifySuccess.Validating += new System.ComponentModel.CancelEventHandler(this.txtCompactNotifySuccess_Validating);
            this.txtCompactNotifySuccess.TextChanged += new System.EventHandler(this.setCompactSuccessDirty);
            this.txtCompactNotifySuccess.Enter += new System.EventHandler(this.txtCompactNotifySuccess_Enter);
            // 
            // txtCompactNotifyFailure
            // 
            this.txtCompactNotifyFailure.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCompactNotifyFailure.Location = new System.Drawing.Point(120, 21);
            this.txtCompactNotifyFailure.Name = "txtCompactNotifyFailure";
            this.txtCompactNotifyFailure.Size = new System.Drawing.Size(152, 20);
            this.txtCompactNotifyFailure.TabIndex = 0;
            this.txtCompactNotifyFailure.Text = "";
            this.txtCompactNotifyFailure.Validating += new System.ComponentModel.CancelEventHandler(this.txtCompactNotifyFailure_Validating);
            this.txtCompactNotifyFailure.TextChanged += new System.EventHandler(this.setCompactFailureDirty);
            this.txtCompactNotifyFailure.Enter += new System.EventHandler(this.txtCompactNotifyFailure_Enter);
            // 
            // chkOnCompactSuccessNotify
            // 
            this.chkOnCompactSuccessNotify.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkOnCompactSuccessNotify.Location = new System.Drawing.Point(8, 44);
            this.chkOnCompactSuccessNotify.Name = "chkOnCompactSuccessNotify";
            this.chkOnCompactSuccessNotify.Size = new System.Drawing.Size(112, 24);
            this.chkOnCompactSuccessNotify.TabIndex = 15;
            this.chkOnCompactSuccessNotify.Text = "On success notify:";
            this.chkOnCompactSuccessNotify.CheckedChanged += new System.EventHandler(this.setCompactSuccessDirty);
            // 
            // chkOnCompactFailureNotify
            // 
            this.chkOnCompactFailureNotify.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkOnCompactFailureNotify.Location = new System.Drawing.Point(8, 19);
            this.chkOnCompactFailureNotify.Name = "chkOnCompactFailureNotify";
            this.chkOnCompactFailureNotify.TabIndex = 14;
            this.chkOnCompactFailureNotify.Text = "On failure notify:";
            this.chkOnCompactFailureNotify.CheckedChanged += new System.EventHandler(this.setCompactFailureDirty);
            // 
            // btnCompactNotifySuccess
            // 
            this.btnCompactNotifySuccess.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCompactNotifySuccess.Image = ((System.Drawing.Image)(resources.GetObject("btnCompactNotifySuccess.Image")));
            this.btnCompactNotifySuccess.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCompactNotifySuccess.Location = new System.Drawing.Point(288, 46);
            this.btnCompactNotifySuccess.Name = "btnCompactNotifySuccess";
            this.btnCompactNotifySuccess.Size = new System.Drawing.Size(56, 23);
            this.btnCompactNotifySuccess.TabIndex = 11;
            this.btnCompactNotifySuccess.Text = "Test";
            this.btnCompactNotifySuccess.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCompactNotifySuccess.Click += new System.EventHandler(this.btnCompactNotifySuccess_Click);
            // 
            // btnCompactNotifyFailure
            // 
            this.btnCompactNotifyFailure.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCompactNotifyFailure.Image = ((System.Drawing.Image)(resources.GetObject("btnCompactNotifyFailure.Image")));
            this.btnCompactNotifyFailure.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCompactNotifyFailure.Location = new System.Drawing.Point(288, 20);
            this.btnCompactNotifyFailure.Name = "btnCompactNotifyFailure";
            this.btnCompactNotifyFailure.Size = new System.Drawing.Size(56, 23);
            this.btnCompactNotifyFailure.TabIndex = 10;
            this.btnCompactNotifyFailure.Text = "Test";
            this.btnCompactNotifyFailure.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCompactNotifyFailure.Click += new System.EventHandler(this.btnCompactNotifyFailure_Click);
            // 
            // groupBox17
            // 
            this.groupBox17.Controls.Add(this.txtCompactFrequency);
            this.groupBox17.Controls.Add(this.cboCompactPeriod);
            this.groupBox17.Controls.Add(this.label23);
            this.groupBox17.Controls.Add(this.dtCompactStartDate);
            this.groupBox17.Controls.Add(this.dtCompactStartTime);
            this.groupBox17.Controls.Add(this.label24);
            this.groupBox17.Location = new System.Drawing.Point(16, 48);
            this.groupBox17.Name = "groupBox17";
            this.groupBox17.Size = new System.Drawing.Size(352, 80);
            this.groupBox17.TabIndex = 14;
            this.groupBox17.TabStop = false;
            this.groupBox17.Text = "Task Schedule";
            // 
            // txtCompactFrequency
            // 
            this.txtCompactFrequency.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCompactFrequency.Location = new System.Drawing.Point(112, 48);
            this.txtCompactFrequency.Name = "txtCompactFrequency";
            this.txtCompactFrequency.Size = new System.Drawing.Size(104, 20);
            this.txtCompactFrequency.TabIndex = 2;
            this.txtCompactFrequency.Text = "";
            this.txtCompactFrequency.Validating += new System.ComponentModel.CancelEventHandler(this.txtCompactFrequency_Validating);
            this.txtCompactFrequency.TextChanged += new System.EventHandler(this.setCompactDirty);
            // 
            // cboCompactPeriod
            // 
            this.cboCompactPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCompactPeriod.Location = new System.Drawing.Point(234, 48);
            this.cboCompactPeriod.Name = "cboCompactPeriod";
            this.cboCompactPeriod.Size = new System.Drawing.Size(104, 21);
            this.cboCompactPeriod.TabIndex = 3;
            this.cboCompactPeriod.SelectedIndexChanged += new System.EventHandler(this.setCompactDirty);
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(8, 48);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(104, 23);
            this.label23.TabIndex = 3;
            this.label23.Text = "Repeat every:";
            // 
            // dtCompactStartDate
            // 
            this.dtCompactStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtCompactStartDate.Location = new System.Drawing.Point(112, 24);
            this.dtCompactStartDate.Name = "dtCompactStartDate";
            this.dtCompactStartDate.Size = new System.Drawing.Size(104, 20);
            this.dtCompactStartDate.TabIndex = 0;
            this.dtCompactStartDate.ValueChanged += new System.EventHandler(this.setCompactDirty);
            // 
            // dtCompactStartTime
            // 
            this.dtCompactStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtCompactStartTime.Location = new System.Drawing.Point(234, 24);
            this.dtCompactStartTime.Name = "dtCompactStartTime";
            this.dtCompactStartTime.ShowUpDown = true;
            this.dtCompactStartTime.Size = new System.Drawing.Size(104, 20);
            this.dtCompactStartTime.TabIndex = 1;
            this.dtCompactStartTime.ValueChanged += new System.EventHandler(this.setCompactDirty);
            // 
            // label24
            // 
            this.label24.Location = new System.Drawing.Point(9, 24);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(104, 23);
            this.label24.TabIndex = 0;
            this.label24.Text = "Begin this task at:";
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // AddMDB
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(682, 528);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddMDB";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Access Database";
            this.Load += new System.EventHandler(this.AddMDB_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPageDatabaseInformation.ResumeLayout(false);
            this.tabPageBackup.ResumeLayout(false);
            this.groupBox14.ResumeLayout(false);
            this.groupBox10.ResumeLayout(false);
            this.groupBox11.ResumeLayout(false);
            this.groupBox12.ResumeLayout(false);
            this.tabPageMonitor.ResumeLayout(false);
            this.groupBoxMonitorNotifications.ResumeLayout(false);
            this.groupBoxMonitorTaskOptions.ResumeLayout(false);
            this.groupBoxMonitorTestExecution.ResumeLayout(false);
            this.groupBoxMonitorTaskSchedule.ResumeLayout(false);
            this.tabPageCompactAndRepair.ResumeLayout(false);
            this.groupBox15.ResumeLayout(false);
            this.groupBox16.ResumeLayout(false);
            this.groupBox17.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Each *_Enter handler with event arguments is wired to a control's Enter event and
        /// replaces the hint panel's title and text. The panel keeps the last hint until another
        /// wired control, or a tab change, replaces it.
        /// </summary>
        private void txtDBFilePath_Enter(object sender, System.EventArgs e)
        {
            this.lblHintTitle.Text = "Database File Path";
            this.lblHintDetail.Text = "Click the browse button to locate the MS Access database file to include.";
        }

        private void txtDBName_Enter(object sender, System.EventArgs e)
        {
            this.lblHintTitle.Text = "Database Name";
            this.lblHintDetail.Text = "Enter a name for this database to make it easy to recognize in the list.";
        }

        /// <summary>
        /// The workgroup hints say the three workgroup fields are optional. FillMDB treats the file
        /// and user name together as the switch for Secure.
        /// </summary>
        private void txtWkgpFilePath_Enter(object sender, System.EventArgs e)
        {
            this.lblHintTitle.Text = "Workgroup File Path";
            this.lblHintDetail.Text = "This entry is only required if your database has Workgroup security applied.  If you need to enter a user name and password to open the database, then your database may have workgroup security applied.  Click the browse button to locate the .mdw file.";
        }

        private void txtWkgpUserName_Enter(object sender, System.EventArgs e)
        {
            this.lblHintTitle.Text = "Workgroup User Name";
            this.lblHintDetail.Text = "This entry is only required if your database has Workgroup security applied.  Be sure to use a user name which has admin permission to the database.";
        }

        private void txtWkgpUserPassword_Enter(object sender, System.EventArgs e)
        {
            this.lblHintTitle.Text = "Workgroup Password";
            this.lblHintDetail.Text = "This entry is only required if your database has Workgroup security applied.  This should be the password which goes with the user name entered above.";
        }

        /// <summary>
        /// A database password is separate from workgroup security. FillMDB sets DBSecurity from
        /// this box alone.
        /// </summary>
        private void txtDBPassword_Enter(object sender, System.EventArgs e)
        {
            this.lblHintTitle.Text = "Database Password";
            this.lblHintDetail.Text = "This entry is only required if your database has a database password applied.  If you need to enter a single password only (no user name), you may have a database password applied.";
        }

        private void chkMonitorDatabase_Enter(object sender, System.EventArgs e)
        {
            this.lblHintTitle.Text = "Monitor Database";
            this.lblHintDetail.Text = "Check this option to enable periodic monitoring of the database.  If your database becomes inaccessible or corrupt, you can be notified, or automatically perform a repair operation.";
        }

        /// <summary>
        /// This is the monitor frequency box. The backup and compact frequency boxes have no Enter
        /// handler and so show no hint of their own.
        /// </summary>
        private void txtFrequency_Enter(object sender, System.EventArgs e)
        {
            this.lblHintTitle.Text = "Task Frequency";
            this.lblHintDetail.Text = "Enter a number to represent how frequently you would like this operation to be performed.";
        }

        private void cboPeriod_Enter(object sender, System.EventArgs e)
        {
            this.lblHintTitle.Text = "Period";
            this.lblHintDetail.Text = "Enter the periodic schedule for this task (ie. every minute, every hour, or every day.";
        }

        /// <summary>
        /// This checkbox sits on the monitor tab but is saved as an MDB property, so its change
        /// marks DatabaseDirty rather than MonitorDirty.
        /// </summary>
        private void chkRepairIfCorrupt_Enter(object sender, System.EventArgs e)
        {
            this.lblHintTitle.Text = "Repair Database";
            this.lblHintDetail.Text = "Check this option to automatically repair your database if it becomes corrupt.";
        }

        private void txtMonitorFailureNotify_Enter(object sender, System.EventArgs e)
        {
            this.lblHintTitle.Text = "Monitor Failure";
            this.lblHintDetail.Text = "Enter an email address or addresses (separated by commas), if you would like an email notification when this task completes with an error.";
        }

        private void txtMonitorSuccessNotify_Enter(object sender, System.EventArgs e)
        {
            this.lblHintTitle.Text = "Monitor Success";
            this.lblHintDetail.Text = "Enter an email address or addresses (separated by commas), if you would like an email notification every time this task completes without an error.";
        }

        /// <summary>
        /// Takes no event arguments. tabControl1_SelectedIndexChanged calls this and the other
        /// three tab hints by tab name rather than through an Enter event.
        /// </summary>
        private void tabPageCompactAndRepair_Enter()
        {
            this.lblHintTitle.Text = "Compact and Repair";
            this.lblHintDetail.Text = "You may compact and repair your database on a scheduled basis to keep your .mdb file in good condition.";
        }

        private void tabPageMonitor_Enter()
        {
            this.lblHintTitle.Text = "Monitor Database";
            this.lblHintDetail.Text = "You may monitor your database for corruption and attempt to automatically repair it if corruption is found.";
        }

        private void tabPageBackup_Enter()
        {
            this.lblHintTitle.Text = "Backup Database";
            this.lblHintDetail.Text = "You may backup your database automatically on a scheduled basis.  Position your cursor in a field for further information about the field.";
        }

        private void tabPageDatabaseInformation_Enter()
        {
            this.lblHintTitle.Text = "Database Information";
            this.lblHintDetail.Text = "Enter the information about the MS Access database file.  If you have any questions about the fields, position the cursor in the field, and look here for further information about the field.";
        }

        private void txtCompactNotifySuccess_Enter(object sender, System.EventArgs e)
        {
            this.lblHintTitle.Text = "Success Notification";
            this.lblHintDetail.Text = "Enter an email address or addresses (separated by commas), if you would like an email notification every time this task completes successfully.";
        }

        private void txtCompactNotifyFailure_Enter(object sender, System.EventArgs e)
        {
            this.lblHintTitle.Text = "Failure Notification";
            this.lblHintDetail.Text = "Enter an email address or addresses (separated by commas), if you would like an email notification if this task is unable to complete successfully.";
        }

        private void txtBackupNotifySuccess_Enter(object sender, System.EventArgs e)
        {
            this.lblHintTitle.Text = "Success Notification";
            this.lblHintDetail.Text = "Enter an email address or addresses (separated by commas), if you would like an email notification every time this task completes successfully.";
        }

        private void txtBackupNotifyFailure_Enter(object sender, System.EventArgs e)
        {
            this.lblHintTitle.Text = "Failure Notification";
            this.lblHintDetail.Text = "Enter an email address or addresses (separated by commas), if you would like an email notification if this task is unable to complete successfully.";
        }

        /// <summary>
        /// The backup folder is saved with the MDB by FillMDB, not with the backup task.
        /// </summary>
        private void txtBackupLocation_Enter(object sender, System.EventArgs e)
        {
            this.lblHintTitle.Text = "Backup Folder";
            this.lblHintDetail.Text = "Browse to select a folder where you would like to keep your backup copies.";
        }

        /// <summary>
        /// Sends a test message to the recipients in the given box. obj must be a TextBox. Its text
        /// is split on commas without trimming and without running checkEmail, so a test can be
        /// sent before the box has been validated. A failure is shown to the user with the
        /// exception message and is not logged.
        /// </summary>
        private void EmailTest(object obj)
        {
            try
            {
                // The wait cursor is restored in finally, whether or not the send throws.
                Cursor.Current = Cursors.WaitCursor;
                Notification.NotificationManager.SendTestNotification(((TextBox)obj).Text.Split(','));
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred during the attempt to send the email.  " + ex.Message);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Each test button passes its own recipient box to EmailTest. The rule's checkbox does not
        /// affect the test.
        /// </summary>
        private void btnCompactNotifySuccess_Click(object sender, System.EventArgs e)
        {
            this.EmailTest(txtCompactNotifySuccess);
        }

        private void btnCompactNotifyFailure_Click(object sender, System.EventArgs e)
        {
            this.EmailTest(txtCompactNotifyFailure);
        }

        private void btnBackupNotifySuccess_Click(object sender, System.EventArgs e)
        {
            this.EmailTest(txtBackupNotifySuccess);
        }

        private void btnBackupNotifyFailure_Click(object sender, System.EventArgs e)
        {
            this.EmailTest(txtBackupNotifyFailure); 
        }

        private void btnTestMonitorFailureNotification_Click(object sender, System.EventArgs e)
        {
            this.EmailTest(txtMonitorFailureNotify);
        }

        private void btnTestMonitorSuccessNotification_Click(object sender, System.EventArgs e)
        {
            this.EmailTest(txtMonitorSuccessNotify);
        }

        /// <summary>
        /// Runs the compact task once from the current screen values. FillMDB and FillCompactTask
        /// first write those values into this.mdb and compactmdbtask, so the run uses unsaved edits
        /// and the objects keep them afterwards.
        /// </summary>
        private void btnExecuteCompact_Click(object sender, System.EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                FillMDB();
                this.FillCompactTask();
                this.compactmdbtask.Execute();
                // A zero FailureCount after Execute counts as success. Otherwise the task's result
                // text is shown.
                if (this.compactmdbtask.FailureCount == 0)
                {
                    MessageBox.Show("Task completed successfully.");
                }
                else
                {
                    MessageBox.Show("An error occurred.  " + compactmdbtask.Result.AdditionalInformation);
                }
            }
            catch (Exception)
            {
                // The exception text is not shown; the user sees only this fixed message.
                MessageBox.Show("Unable to compact and repair the database", "Failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);                
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Chooses the hint by the selected tab's Name string, so a renamed tab page falls to the
        /// default case and leaves the hint unchanged.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            switch (tabControl1.SelectedTab.Name)
            {
                case "tabPageCompactAndRepair":
                    this.tabPageCompactAndRepair_Enter();
                    break;
                case "tabPageBackup":
                    this.tabPageBackup_Enter();
                    break;
                case "tabPageMonitor":
                    this.tabPageMonitor_Enter();
                    break;
                case "tabPageDatabaseInformation":
                    this.tabPageDatabaseInformation_Enter();
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Wired to each database-tab box, the repair checkbox, and the backup location and copy
        /// count boxes, all of which FillMDB saves.
        /// </summary>
        private void setMDBDirty(object sender, System.EventArgs e)
        {
            if (FormLoaded)
            {
                DatabaseDirty = true;
            }
        }

        /// <summary>
        /// Wired to the monitor frequency box. It is also called directly by
        /// chkMonitorDatabase_CheckedChanged and cboPeriod_SelectedIndexChanged with null event
        /// arguments, which are not read.
        /// </summary>
        private void setMonitorDirty(object sender, System.EventArgs e)
        {
            if (FormLoaded)
            {
                this.MonitorDirty = true;
            }
        }
        
        /// <summary>
        /// Wired to the compact frequency, period and both pickers, and called by
        /// chkCompactAndRepair_CheckedChanged.
        /// </summary>
        private void setCompactDirty(object sender, System.EventArgs e)
        {
            if (FormLoaded)
            {
                this.CompactDirty = true;
            }
        }

        /// <summary>
        /// Wired to the backup frequency, period and both pickers, and called by
        /// chkBackupDatabase_CheckedChanged.
        /// </summary>
        private void setBackupDirty(object sender, System.EventArgs e)
        {
            if (FormLoaded)
            {
                this.BackupDirty = true;
            }
        }

        /// <summary>
        /// Each notification setter is raised by both the recipient box and its checkbox, because
        /// the matching Fill rule method saves both values.
        /// </summary>
        private void setCompactFailureDirty(object sender, System.EventArgs e)
        {
            if (FormLoaded)
            {
                this.CompactFailureNotificationDirty = true;
            }
        }

        private void setCompactSuccessDirty(object sender, System.EventArgs e)
        {
            if (FormLoaded)
            {
                this.CompactSuccessNotificationDirty = true;
            }
        }

        private void setBackupFailureDirty(object sender, System.EventArgs e)
        {
            if (FormLoaded)
            {
                this.BackupFailureNotificationDirty = true;
            }
        }

        private void setBackupSuccessDirty(object sender, System.EventArgs e)
        {
            if (FormLoaded)
            {
                this.BackupSuccessNotificationDirty = true;
            }
        }

        private void setMonitorFailureDirty(object sender, System.EventArgs e)
        {
            if (FormLoaded)
            {
                this.MonitorFailureNotificationDirty = true;
            }
        }

        private void setMonitorSuccessDirty(object sender, System.EventArgs e)
        {
            if (FormLoaded)
            {
                this.MonitorSuccessNotificationDirty = true;
            }
        }

        private void openFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// openFileDialog1 is shared with the workgroup browse button, so Reset clears the other
        /// use's title and filter first.
        /// </summary>
        private void btnBrowseDB_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.openFileDialog1.Reset();
                this.openFileDialog1.Title = "Select your database";
                this.openFileDialog1.ValidateNames = true;
                this.openFileDialog1.CheckFileExists = true;
                // Three filter entries: .mdb, .mde and all files. After Reset the first entry,
                // .mdb, is the one shown.
                this.openFileDialog1.Filter = "Access Database files (*.mdb)|*.mdb|(*.mde)|*.mde|All files (*.*)|*.*";
                if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    this.txtDBFilePath.Text = this.openFileDialog1.FileName;
                    FileInfo f = new FileInfo(this.openFileDialog1.FileName);
                    // FileInfo.Name keeps the extension, so choosing sales.mdb names the entry
                    // "sales.mdb". Both text changes mark DatabaseDirty once the form has loaded.
                    this.txtDBName.Text = f.Name;
                }
            }
            catch (Exception ex) { ExceptionLogger.Log(ex); }
        }

        /// <summary>
        /// Sets only the workgroup path. The user name and password are typed by hand, and FillMDB
        /// decides Secure from the path and user name.
        /// </summary>
        private void btnBrowseWorkgroup_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.openFileDialog1.Reset();
                this.openFileDialog1.Title = "Select your workgroup security file";
                this.openFileDialog1.ValidateNames = true;
                this.openFileDialog1.CheckFileExists = true;
                this.openFileDialog1.Filter = "Access Database files (*.mdw)|*.mdw|All files (*.*)|*.*";
                if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    this.txtWkgpFilePath.Text = this.openFileDialog1.FileName;
                }
            }
            catch (Exception ex) { ExceptionLogger.Log(ex); }
        }

        /// <summary>
        /// Tests the connection with a separate CheckMDBTask, so checkmdbtask and its schedule are
        /// not touched. FillMDB still writes the screen values into this.mdb first.
        /// </summary>
        private void btnTestConnection_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                FillMDB();
                Task.CheckMDBTask t = new DigitalDBA.Task.CheckMDBTask("CheckMDB");
                t.AccessDB = this.mdb;
                t.Execute();
                // Only Ok and Error produce a message. Any other result value, or an exception,
                // which is only logged, leaves the user without feedback.
                switch (t.Result.ResultValue)
                {
                    case DigitalDBA.Task.TaskResultValue.Ok:
                        MessageBox.Show("The connection test SUCCEEDED!", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    case DigitalDBA.Task.TaskResultValue.Error:
                        MessageBox.Show("Unable to complete the connection.  " + t.Result.AdditionalInformation, "Unable to connect", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                }
            }
            catch (Exception ex) { ExceptionLogger.Log(ex); }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Turns a box's text into a schedule number. Empty text gives 0 and "15" gives 15. Text
        /// that Convert.ToInt32 cannot parse, such as "1.5", is logged and gives 0 instead of
        /// throwing.
        /// </summary>
        private int NullToZero(Object valueToClean)
        {
            try
            {
                if (valueToClean.Equals(null) || valueToClean.ToString().Length == 0)
                {
                    return 0;
                }
                return Convert.ToInt32(valueToClean);
            }
            catch (Exception e)
            {
                DigitalDBA.Utility.ExceptionLogger.Log(e);
                return 0;
            }
        }

        /// <summary>
        /// Saves the dialog. Add mode writes the MDB first and continues only if MDBList.Add
        /// returns an id above 0. Edit mode saves only the dirty sections. Exceptions are logged,
        /// and Close runs after the finally block, so the form closes even after a failed save.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (this.FormMode == FormMode.Add)
                {
                    // FillMDB runs before the task fills because each task name is built from
                    // mdb.DBName.
                    FillMDB();
                    FillBackupTask();
                    FillCompactTask();
                    FillMonitorTask();

                    int mdbid;
                    mdbid = MDBList.Add(this.mdb);
                    // With an id of 0 or less nothing else is saved, and the filled tasks and
                    // rules are dropped.
                    if (mdbid > 0)
                    {
                        Task.TaskList.Add(this.backupmdbtask);
                        Task.TaskList.Add(this.checkmdbtask);
                        Task.TaskList.Add(this.compactmdbtask);
                        // The rules are built only after the tasks have been added to TaskList,
                        // and each builder call is given its own task object.
                        FillBackupSuccessNotificationRule();
                        FillBackupFailureNotificationRule();
                        FillMonitorSuccessNotificationRule();
                        FillMonitorFailureNotificationRule();
                        FillCompactSuccessNotificationRule();
                        FillCompactFailureNotificationRule();
                        NotificationRuleList.Add(this.backupsuccessnotificationrule);
                        NotificationRuleList.Add(this.backupfailurenotificationrule);
                        NotificationRuleList.Add(this.monitorsuccessnotificationrule);
                        NotificationRuleList.Add(this.monitorfailurenotificationrule);
                        NotificationRuleList.Add(this.compactsuccessnotificationrule);
                        NotificationRuleList.Add(this.compactfailurenotificationrule);
                    }
                }
                else
                {
                    // Edit order is MDB, then the three tasks, then the six rules. A section whose
                    // flag is false keeps what is stored.
                    if (this.DatabaseDirty)
                    {
                        FillMDB();
                        MDBList.UpdateMDB(this.mdb);
                    }
                    if (this.BackupDirty)
                    {
                        this.FillBackupTask();
                        Task.TaskList.Update(this.backupmdbtask);
                    }
                    if (this.CompactDirty)
                    {
                        this.FillCompactTask();
                        Task.TaskList.Update(this.compactmdbtask);
                    }
                    if (this.MonitorDirty)
                    {
                        this.FillMonitorTask();
                        Task.TaskList.Update(this.checkmdbtask);
                    }
                    if (this.MonitorSuccessNotificationDirty)
                    {
                        this.FillMonitorSuccessNotificationRule();
                        NotificationRuleList.Update(this.monitorsuccessnotificationrule);
                    }
                    if (this.MonitorFailureNotificationDirty)
                    {
                        this.FillMonitorFailureNotificationRule();
                        NotificationRuleList.Update(this.monitorfailurenotificationrule);
                    }
                    if (this.BackupSuccessNotificationDirty)
                    {
                        this.FillBackupSuccessNotificationRule();
                        NotificationRuleList.Update(this.backupsuccessnotificationrule);
                    }
                    if (this.BackupFailureNotificationDirty)
                    {
                        this.FillBackupFailureNotificationRule();
                        NotificationRuleList.Update(this.backupfailurenotificationrule);
                    }
                    if (this.CompactSuccessNotificationDirty)
                    {
                        this.FillCompactSuccessNotificationRule();
                        NotificationRuleList.Update(this.compactsuccessnotificationrule);
                    }
                    if (this.CompactFailureNotificationDirty)
                    {
                        this.FillCompactFailureNotificationRule();
                        NotificationRuleList.Update(this.compactfailurenotificationrule);
                    }
                    // Reloads TaskList after all updates have been written.
                    Task.TaskList.LoadFromConfigFile();
                }
            }
            catch (Exception ex) { ExceptionLogger.Log(ex); }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            this.Close();
        }

        /// <summary>
        /// The header text depends on FormMode, so FormMode must be set before the form is shown.
        /// Each task tab's enabled state is then applied from its checkbox.
        /// </summary>
        private void AddMDB_Load(object sender, System.EventArgs e)
        {
            try
            {
                if (this.FormMode == FormMode.Add)
                {
                    this.lblHeader.Text = "Add Access Database";
                }
                else
                {
                    this.lblHeader.Text = "Edit Access Database"; 
                }
                // Set up for the current situation...
                this.CheckChanged(this.chkBackupDatabase, this.tabPageBackup);
                this.CheckChanged(this.chkMonitorDatabase, this.tabPageMonitor);
                this.CheckChanged(this.chkCompactAndRepair, this.tabPageCompactAndRepair);                
            }
            catch (Exception ex) { ExceptionLogger.Log(ex); }
        }

        /// <summary>
        /// Applies the checkbox to the monitor tab, then raises MonitorDirty, so switching the task
        /// on or off is saved as checkmdbtask.Enabled on an Edit save.
        /// </summary>
        private void chkMonitorDatabase_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                this.CheckChanged((CheckBox)sender, this.tabPageMonitor);
                setMonitorDirty(chkMonitorDatabase, null);
            }
            catch (Exception ex) { ExceptionLogger.Log(ex); }
        }

        /// <summary>
        /// Backup counterpart: toggles the backup tab and raises BackupDirty.
        /// </summary>
        private void chkBackupDatabase_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                this.CheckChanged((CheckBox)sender, this.tabPageBackup);
                setBackupDirty(chkBackupDatabase, null);
            }
            catch (Exception ex) { ExceptionLogger.Log(ex); }
        }

        /// <summary>
        /// Compact counterpart: toggles the compact tab and raises CompactDirty.
        /// </summary>
        private void chkCompactAndRepair_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                this.CheckChanged((CheckBox)sender, this.tabPageCompactAndRepair);
                setCompactDirty(chkCompactAndRepair, null);
            }
            catch (Exception ex) { ExceptionLogger.Log(ex); }
        }

        private void chkCustomTask_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                this.CheckChanged((CheckBox)sender, this.tabControl1.TabPages[4]);
            }
            catch (Exception ex) { ExceptionLogger.Log(ex); }
        }

        /// <summary>
        /// Applies a task checkbox to its tab. Each control whose name does not start with
        /// "lblEnable" is enabled to match, except the checkbox itself, which stays usable so the
        /// task can be switched back on. The "lblEnable" prompt is shown only while the box is
        /// unchecked. For example, unchecking chkBackupDatabase disables groupBox10, 11, 12 and 14
        /// and shows lblEnableBackupOption. The prompt is found by name prefix, so renaming it
        /// changes which branch it takes.
        /// </summary>
        private void CheckChanged(CheckBox cb, TabPage page)
        {
            try
            {
                foreach (Control c in page.Controls)
                {
                    if (c.Name != cb.Name && c.Name.Substring(0, 9) != "lblEnable")
                    {
                        c.Enabled = cb.Checked;
                    }
                    if (c.Name.Substring(0, 9) == "lblEnable")
                    {
                        c.Visible = !cb.Checked;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The monitor period list has its own handler, while the backup and compact lists are
        /// wired straight to their dirty setters.
        /// </summary>
        private void cboPeriod_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.setMonitorDirty(this.cboPeriod, null);
        }

        /// <summary>
        /// Reset clears any earlier path before the dialog opens. A chosen folder replaces the
        /// backup location text, which marks DatabaseDirty.
        /// </summary>
        private void btnBrowseDirectory_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.folderBrowserDialog1.Reset();
                this.folderBrowserDialog1.ShowNewFolderButton = true;
                if (this.folderBrowserDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.txtBackupLocation.Text = this.folderBrowserDialog1.SelectedPath;
                }
            }
            catch (Exception ex) { ExceptionLogger.Log(ex); }
        }

        /// <summary>
        /// Same flow as the backup and compact runs: FailureCount decides the message.
        /// </summary>
        private void btnExecute_Click(object sender, System.EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // FillMonitorTask writes the current monitor tab into checkmdbtask before the run,
                // so the check uses unsaved values.
                FillMDB();
                FillMonitorTask();
                checkmdbtask.Execute();
                if (this.checkmdbtask.FailureCount == 0)
                {
                    MessageBox.Show("Task completed successfully.");
                }
                else
                {
                    MessageBox.Show("An error occurred.  " + checkmdbtask.Result.AdditionalInformation);
                }
            }
            catch (Exception ex)
            {
                // Unlike the compact run, the exception message itself is shown here.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// The Validating handlers never set e.Cancel, so focus may leave a bad box. Instead the
        /// helpers disable OK until the box is corrected.
        /// </summary>
        private void txtFrequency_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            validateIntegerBox((TextBox)sender);
        }

        private void txtMonitorFailureNotify_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            validateEmailBox((TextBox)sender);
        }

        private void txtMonitorSuccessNotify_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            validateEmailBox((TextBox)sender);
        }

        /// <summary>
        /// Also wired to txtBackupCopies, so the copy count gets the same integer check.
        /// </summary>
        private void txtBackupFrequency_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            validateIntegerBox((TextBox)sender);
        }

        private void txtBackupNotifyFailure_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            validateEmailBox((TextBox)sender);
        }

        private void txtBackupNotifySuccess_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            validateEmailBox((TextBox)sender);
        }

        private void txtCompactFrequency_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            validateIntegerBox((TextBox)sender);
        }

        private void txtCompactNotifyFailure_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            validateEmailBox((TextBox)sender);
        }

        private void txtCompactNotifySuccess_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            validateEmailBox((TextBox)sender);
        }

        private void textBox13_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Int32.Parse accepts surrounding spaces and a sign, so " 12 " and "-5" pass, while "12a"
        /// or "1.5" fail. On success the box's error mark and its invalidBoxes entry are removed,
        /// and OK is enabled only if no other box is still recorded.
        /// </summary>
        private void validateIntegerBox(TextBox tb)
        {
            try
            {
                Int32.Parse(tb.Text);
                this.errorProvider1.SetError(tb, "");
                this.lblErrorHelp.Text = "";
                this.invalidBoxes.Remove(tb);
                this.btnOK.Enabled = this.invalidBoxes.Count == 0;
            }
            catch
            {
                // Empty text changes nothing: a mark and an invalidBoxes entry from an earlier
                // failure stay in place.
                if (tb.TextLength > 0)
                {
                    this.errorProvider1.SetError(tb, "Please enter a valid integer.");
                    this.lblErrorHelp.Text = "Please enter a valid integer.";
                    // Uses indexer assignment rather than Add, so validating the same bad box
                    // twice does not throw on the duplicate key.
                    this.invalidBoxes[tb] = true;
                    this.btnOK.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Same bookkeeping as validateIntegerBox. checkEmail decides validity and supplies the
        /// first bad piece for the message.
        /// </summary>
        private void validateEmailBox(TextBox tb)
        {
            string invalidEmail = "";
            if (checkEmail(tb.Text, ref invalidEmail))
            {
                this.errorProvider1.SetError(tb, "");
                this.lblErrorHelp.Text = "";
                this.invalidBoxes.Remove(tb);
                this.btnOK.Enabled = this.invalidBoxes.Count == 0;
                }
            else
            {
                // An empty box is never marked. checkEmail rejects empty text, but this length
                // check skips the marking, so recipient boxes may stay blank.
                if (tb.TextLength > 0)
                {
                    this.errorProvider1.SetError(tb, "Invalid Email Address: " + invalidEmail);
                    this.lblErrorHelp.Text = "Invalid Email Address: " + invalidEmail;
                    this.invalidBoxes[tb] = true;
                    this.btnOK.Enabled = false;
                }
            }
        }


        /// <summary>
        /// Returns true when each comma-separated piece, lowercased and trimmed, matches the
        /// pattern. Otherwise it stops at the first failing piece and returns that piece,
        /// untrimmed, through invalidEmail. A trailing comma leaves an empty last piece, which
        /// fails.
        /// </summary>
        private bool checkEmail(string email, ref string invalidEmail)
        {
            try
            {
                // Lowercasing first lets the lower-case letter classes in the pattern accept input
                // in any case.
                email = email.ToLower();
                string[] emails;
                // The pattern allows an optional leading plus. The local part starts with a letter
                // or digit and may contain single -, + or . separators, or runs of underscores,
                // each followed by more letters or digits. After @ come one or more labels, each
                // ending in a dot or hyphen, then a final run of 2 to 6 letters. Two separators in
                // a row, a host with no dot or hyphen, a digit in the ending, or a one-letter
                // ending all fail.
                Regex validate = new Regex(@"^\+?[a-z0-9](([-+.]|[_]+)?[a-z0-9]+)*@([a-z0-9]+(\.|\-))+[a-z]{2,6}$");
                emails = email.Split(',');
                foreach (string address in emails)
                {
                    if (!validate.IsMatch(address.Trim()))
                    {
                        invalidEmail = address;
                        return false;
                    }
                }
                return true;
            }
            catch(Exception ex)
            {
                // An exception is logged and the text is treated as invalid.
                ExceptionLogger.Log(ex);
                return false;
            }
        }

        /// <summary>
        /// Runs the backup task once with the current backup tab and database values, which FillMDB
        /// and FillBackupTask write into the held objects first. A zero FailureCount counts as
        /// success.
        /// </summary>
        private void btnExecuteBackup_Click(object sender, System.EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                FillMDB();
                FillBackupTask();
                this.backupmdbtask.Execute();
                if (this.backupmdbtask.FailureCount == 0)
                {
                    MessageBox.Show("Task completed successfully.");
                }
                else
                {
                    MessageBox.Show("An error occurred.  " + backupmdbtask.Result.AdditionalInformation);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

        }

        private void setMDBDirty()
        {

        }


        #region Accessor Property Procedures

        /// <summary>
        /// Must be set by the caller before the form is shown, since nothing in this form assigns
        /// it. Add selects the insert path and builder rules, and Edit selects the dirty-section
        /// updates and the stored rules.
        /// </summary>
        public FormMode FormMode
        {
            get { return this.formmode; }
            set { this.formmode = value; }
        }
        #endregion Accessor Property Procedures
    }
}
