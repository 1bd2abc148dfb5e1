-- Config.mdb, beside the program: the tables and saved queries of MDBList, TaskList and
-- NotificationRuleList. Under the Mono.Data stand-in it is a SQLite file; the build makes it with
-- sqlite3 only where the output folder has none yet. Saved queries are kept where Access keeps
-- them, in the file itself, as rows of SavedQueries; their values come only as parameters.

-- The IDs are given by the database and never reused, as Access AutoNumbers are. Removing a
-- database removes its tasks, and removing a task its notification rules.
CREATE TABLE MDBs (
	MDBID INTEGER PRIMARY KEY AUTOINCREMENT,
	DBName TEXT,
	FilePath TEXT,
	Secure BOOLEAN,
	WorkGroupFile TEXT,
	WorkGroupUser TEXT,
	WorkGroupUserPassword TEXT,
	BackupLocation TEXT,
	DBPassword TEXT,
	DBSecurity BOOLEAN,
	JetVersion TEXT,
	ZipBackup BOOLEAN,
	AutoRepair BOOLEAN,
	NumberOfBackups INTEGER
);

CREATE TABLE Tasks (
	TaskID INTEGER PRIMARY KEY AUTOINCREMENT,
	TaskName TEXT,
	TaskType TEXT,
	DbID INTEGER REFERENCES MDBs (MDBID) ON DELETE CASCADE,
	Frequency INTEGER,
	Period TEXT,
	StartDate DATETIME,
	StartTime DATETIME,
	FailureCount INTEGER,
	Enabled BOOLEAN
);

CREATE TABLE NotificationRules (
	RuleID INTEGER PRIMARY KEY AUTOINCREMENT,
	RuleName TEXT,
	Condition TEXT,
	Recipients TEXT,
	TaskID INTEGER REFERENCES Tasks (TaskID) ON DELETE CASCADE,
	EventType TEXT,
	TemplateID INTEGER,
	Enabled BOOLEAN
);

CREATE TABLE SavedQueries (
	Name TEXT PRIMARY KEY,
	SQL TEXT
);

-- The lists come in ID order; each qryLast* is the row with the highest ID.
INSERT INTO SavedQueries (Name, SQL) VALUES
('qryMDBs', 'SELECT * FROM MDBs ORDER BY MDBID'),
('qryAddMDB', 'INSERT INTO MDBs (DBName, FilePath, Secure, WorkGroupFile, WorkGroupUser, WorkGroupUserPassword, DBSecurity, DBPassword, BackupLocation, JetVersion, ZipBackup, AutoRepair, NumberOfBackups) VALUES (@parDBName, @parFilePath, @parSecure, @parWorkGroupFile, @parWorkGroupUser, @parWorkGroupUserPassword, @parDBSecurity, @parDBPassword, @parBackupLocation, @parJetVersion, @parZipBackup, @parAutoRepair, @parNumberOfBackups)'),
('qryLastMDB', 'SELECT * FROM MDBs ORDER BY MDBID DESC LIMIT 1'),
('qryDeleteMDB', 'DELETE FROM MDBs WHERE MDBID = @parMDBID'),
('qryUpdateMDB', 'UPDATE MDBs SET DBName = @parDBName, FilePath = @parFilePath, Secure = @parSecure, WorkGroupFile = @parWorkGroupFile, WorkGroupUser = @parWorkGroupUser, WorkGroupUserPassword = @parWorkGroupUserPassword, DBSecurity = @parDBSecurity, DBPassword = @parDBPassword, BackupLocation = @parBackupLocation, JetVersion = @parJetVersion, ZipBackup = @parZipBackup, AutoRepair = @parAutoRepair, NumberOfBackups = @parNumberOfBackups WHERE MDBID = @parMDBID'),
('qryTasks', 'SELECT * FROM Tasks ORDER BY TaskID'),
('qryAddTask', 'INSERT INTO Tasks (TaskName, TaskType, DbID, Frequency, Period, StartDate, StartTime, FailureCount, Enabled) VALUES (@parTaskName, @parTaskType, @parDbID, @parFrequency, @parPeriod, @parStartDate, @parStartTime, @parFailureCount, @parEnabled)'),
('qryLastTask', 'SELECT * FROM Tasks ORDER BY TaskID DESC LIMIT 1'),
('qryUpdateTask', 'UPDATE Tasks SET TaskName = @parTaskName, TaskType = @parTaskType, DbID = @parDbID, Frequency = @parFrequency, Period = @parPeriod, StartDate = @parStartDate, StartTime = @parStartTime, FailureCount = @parFailureCount, Enabled = @parEnabled WHERE TaskID = @parTaskID'),
('qryNotificationRules', 'SELECT * FROM NotificationRules ORDER BY RuleID'),
('qryAddNotificationRule', 'INSERT INTO NotificationRules (RuleName, Condition, Recipients, TaskID, EventType, TemplateID, Enabled) VALUES (@parRuleName, @parCondition, @parRecipients, @parTaskID, @parEventType, @parTemplateID, @parEnabled)'),
('qryLastNotificationRule', 'SELECT * FROM NotificationRules ORDER BY RuleID DESC LIMIT 1'),
('qryUpdateNotificationRule', 'UPDATE NotificationRules SET RuleName = @parRuleName, Condition = @parCondition, Recipients = @parRecipients, TaskID = @parTaskID, EventType = @parEventType, TemplateID = @parTemplateID, Enabled = @parEnabled WHERE RuleID = @parRuleID');
