/*
 * An options page that chooses which server object categories take part in a comparison, backed by
 * the flag bits of Settings.Project.RegistrationTypes plus the Databases bit of
 * Settings.Project.IgnoreNotExists. The constructor loads each leaf checkbox from those flags and
 * Save writes them back, so changes stay local to the page until Save is called. Five group
 * checkboxes (Dts, Security, ServerObjects, Management, Agent) have no bit of their own.
 * invalidateView derives their tri-state from their children, and clicking a group copies its
 * state down to the children. The shared m_initMode flag mutes the CheckStateChanged handlers
 * whenever code, rather than the user, is changing boxes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quest.Compare.Server.MSSQL.PL;
using Enumerators = Quest.Compare.Server.MSSQL.PL.Enumerators;

namespace Quest.Compare.Server.MSSQL.UI.Dialogs
{
    /// <summary>
    /// Class of a select object control option page view
    /// </summary>
    public class OptionObjects : OptionControl
    {
        /// <summary>
        /// The radio pair decides whether the Databases bit is set in IgnoreNotExists;
        /// invalidateView enables both radios only while m_checkDatabases is checked.
        /// </summary>
        private RadioButton m_radioExisting;
        private RadioButton m_radioAll;
        private CheckBox    m_checkCategories;
        private Label       lblRegText;
        private Label       label1;
        private PictureBox  m_pictureBoxReg;
        private CheckBox    m_checkMessages;
        private CheckBox    m_checkDatabases;
        private CheckBox    m_checkSqlServerAgent;
        private CheckBox    m_checkLinked;
        private CheckBox    m_checkAlerts;
        private CheckBox    m_checkJobs;
        private CheckBox    m_checkOperators;
        private CheckBox    m_checkRoles;
        private CheckBox    m_checkLogins;
        private CheckBox    m_checkLocalPackages;
        private CheckBox    m_checkMetadata;
        private CheckBox    m_checkConfiguration;
        private CheckBox    m_checkDts;
        private CheckBox    m_checkSecurity;
        private CheckBox    m_checkCredentials;
        private CheckBox    m_checkEndpoints;
        private CheckBox    m_checkTriggers;
        private CheckBox    m_checkAgent;
        private CheckBox    m_checkProxies;
        private CheckBox    m_checkSchedules;
        private CheckBox    m_checkManagement;
        private CheckBox    m_checkDatabaseMail;
        private CheckBox    m_checkNotifServ;
        private CheckBox    m_checkServerObjects;
        /// <summary>
        /// Disposed in Dispose only when it is not null.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// While true, every checkbox handler returns without recomputing the view. The
        /// constructor, invalidateView and the group handlers set it around their own programmatic
        /// changes to Checked or CheckState.
        /// </summary>
        private bool        m_initMode = false;


        #region Fields...
        #region public Fields...
        #endregion public Fields...
        #region protected Fields...
        #endregion protected Fields...
        #region private Fields...
        #endregion private Fields...
        #endregion Fields...
        #region Ctors and Dtor...
        /// <summary>
        /// InitializeComponent must run first because everything after it reads or writes the
        /// designer-created controls.
        /// </summary>
        public OptionObjects()
        {
            InitializeComponent();
            MyInitializeComponent();
            // getValue changes Checked, which raises CheckStateChanged; the flag keeps the
            // handlers from recomputing group states while only part of the boxes are loaded.
            m_initMode = true;

            // Both radios are set from the same bit test. For example, if IgnoreNotExists contains
            // Databases, the masked value is non-zero, so Existing is checked and All is
            // unchecked.
            m_radioAll.Checked = (Settings.Project.IgnoreNotExists & Enumerators.RegistrationType.Databases) <= 0;
            m_radioExisting.Checked = (Settings.Project.IgnoreNotExists & Enumerators.RegistrationType.Databases) > 0;
            
            // Only leaf boxes are loaded; a box is checked when its bit is present in
            // RegistrationTypes.
            getValue(m_checkConfiguration, Enumerators.RegistrationType.Configuration);
            getValue(m_checkDatabases, Enumerators.RegistrationType.Databases);
            getValue(m_checkMetadata, Enumerators.RegistrationType.MetaData);
            getValue(m_checkLocalPackages, Enumerators.RegistrationType.LocalPackages);
            getValue(m_checkLogins, Enumerators.RegistrationType.Logins);
            getValue(m_checkRoles, Enumerators.RegistrationType.ServerRoles);
            getValue(m_checkCredentials, Enumerators.RegistrationType.Credentials);
            getValue(m_checkEndpoints, Enumerators.RegistrationType.Endpoints);
            getValue(m_checkLinked, Enumerators.RegistrationType.LinkedServers);
            getValue(m_checkTriggers, Enumerators.RegistrationType.Triggers);
            getValue(m_checkDatabaseMail, Enumerators.RegistrationType.DatabaseMail);
            getValue(m_checkSqlServerAgent, Enumerators.RegistrationType.SqlServerAgent);
            getValue(m_checkMessages, Enumerators.RegistrationType.Messages);
            getValue(m_checkCategories, Enumerators.RegistrationType.Categories);
            getValue(m_checkProxies, Enumerators.RegistrationType.Proxies);
            getValue(m_checkOperators, Enumerators.RegistrationType.Operators);
            getValue(m_checkSchedules, Enumerators.RegistrationType.Schedules);
            getValue(m_checkJobs, Enumerators.RegistrationType.Jobs);
            getValue(m_checkAlerts, Enumerators.RegistrationType.Alerts);
            getValue(m_checkNotifServ, Enumerators.RegistrationType.NotificationServices);

            m_initMode  = false;
            // m_initMode is cleared first, and this single call then derives every group state and
            // the radio enabling from the loaded leaves.
            invalidateView();
        }

        #endregion Ctor and Dtor
        #region Methods...
        #region public Methods.
        /// <summary>
        /// Writes the page back into Settings.Project after the base class has saved, touching only
        /// the bits this page owns.
        /// </summary>
        public override void Save()
        {
            base.Save();

            // The radio choice is written even when the radios are disabled because Databases is
            // unchecked, so the stored Existing or All choice survives.
            if (m_radioExisting.Checked)
            {
                Settings.Project.IgnoreNotExists |= Enumerators.RegistrationType.Databases;
            }
            else
            {
                Settings.Project.IgnoreNotExists &= ~Enumerators.RegistrationType.Databases;
            }

            // Only leaf boxes are written; bits not listed here keep their previous values because
            // setValue only sets or clears the one bit it is given.
            setValue(m_checkConfiguration, Enumerators.RegistrationType.Configuration);
            setValue(m_checkDatabases, Enumerators.RegistrationType.Databases);
            setValue(m_checkMetadata, Enumerators.RegistrationType.MetaData);
            setValue(m_checkLocalPackages, Enumerators.RegistrationType.LocalPackages);
            setValue(m_checkLogins, Enumerators.RegistrationType.Logins);
            setValue(m_checkRoles, Enumerators.RegistrationType.ServerRoles);
            setValue(m_checkCredentials, Enumerators.RegistrationType.Credentials);
            setValue(m_checkEndpoints, Enumerators.RegistrationType.Endpoints);
            setValue(m_checkLinked, Enumerators.RegistrationType.LinkedServers);
            setValue(m_checkTriggers, Enumerators.RegistrationType.Triggers);
            setValue(m_checkDatabaseMail, Enumerators.RegistrationType.DatabaseMail);
            setValue(m_checkSqlServerAgent, Enumerators.RegistrationType.SqlServerAgent);
            setValue(m_checkMessages, Enumerators.RegistrationType.Messages);
            setValue(m_checkCategories, Enumerators.RegistrationType.Categories);
            setValue(m_checkProxies, Enumerators.RegistrationType.Proxies);
            setValue(m_checkOperators, Enumerators.RegistrationType.Operators);
            setValue(m_checkSchedules, Enumerators.RegistrationType.Schedules);
            setValue(m_checkJobs, Enumerators.RegistrationType.Jobs);
            setValue(m_checkAlerts, Enumerators.RegistrationType.Alerts);
            setValue(m_checkNotifServ, Enumerators.RegistrationType.NotificationServices);
        }

        /// <summary>
        /// On Xml import mode the separate object type selection of an object is not used for the registration sets, so hide 
        /// it where it is obsolely
        /// </summary>
		public void HideTitle()
        {
            // Hides the header picture and labels, then moves the remaining layout up into the
            // space they used.
            m_pictureBoxReg.Visible = false;
            lblRegText.Visible = false;
            label1.Visible = false;

            // Every child, hidden ones included, moves up by label1's top offset. For example, if
            // label1.Top is 40, a box at 120 moves to 80.
            int top = label1.Top;
            foreach (Control c in this.Controls)
            {
                c.Top -= top;
            }
        }
        #endregion public Methods.
        #region protected Methods.
        #endregion protected Methods.
        #region private Methods...
        /// <summary>
        /// Disposes the designer container when called from Dispose(), then lets the base class
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionObjects));
            this.m_radioExisting = new System.Windows.Forms.RadioButton();
            this.m_radioAll = new System.Windows.Forms.RadioButton();
            this.m_checkCategories = new System.Windows.Forms.CheckBox();
            this.lblRegText = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.m_pictureBoxReg = new System.Windows.Forms.PictureBox();
            this.m_checkMessages = new System.Windows.Forms.CheckBox();
            this.m_checkDatabases = new System.Windows.Forms.CheckBox();
            this.m_checkSqlServerAgent = new System.Windows.Forms.CheckBox();
            this.m_checkLinked = new System.Windows.Forms.CheckBox();
            this.m_checkAlerts = new System.Windows.Forms.CheckBox();
            this.m_checkJobs = new System.Windows.Forms.CheckBox();
            this.m_checkOperators = new System.Windows.Forms.CheckBox();
            this.m_checkRoles = new System.Windows.Forms.CheckBox();
            this.m_checkLogins = new System.Windows.Forms.CheckBox();
            this.m_checkLocalPackages = new System.Windows.Forms.CheckBox();
            this.m_checkMetadata = new System.Windows.Forms.CheckBox();
            this.m_checkConfiguration = new System.Windows.Forms.CheckBox();
            this.m_checkDts = new System.Windows.Forms.CheckBox();
            this.m_checkSecurity = new System.Windows.Forms.CheckBox();
            this.m_checkCredentials = new System.Windows.Forms.CheckBox();
            this.m_checkServerObjects = new System.Windows.Forms.CheckBox();
            this.m_checkEndpoints = new System.Windows.Forms.CheckBox();
            this.m_checkTriggers = new System.Windows.Forms.CheckBox();
            this.m_checkAgent = new System.Windows.Forms.CheckBox();
            this.m_checkProxies = new System.Windows.Forms.CheckBox();
            this.m_checkSchedules = new System.Windows.Forms.CheckBox();
            this.m_checkManagement = new System.Windows.Forms.CheckBox();
            this.m_checkDatabaseMail = new System.Windows.Forms.CheckBox();
            this.m_checkNotifServ = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxReg)).BeginInit();
            this.SuspendLayout();
            // 
            // m_radioExisting
            // 
            resources.ApplyResources(this.m_radioExisting, "m_radioExisting");
            this.m_radioExisting.Name = "m_radioExisting";
            // 
            // m_radioAll
            // 
            this.m_radioAll.Checked = true;
            resources.ApplyResources(this.m_radioAll, "m_radioAll");
            this.m_radioAll.Name = "m_radioAll";
            this.m_radioAll.TabStop = true;
            // 
            // m_checkCategories
            // 
            resources.ApplyResources(this.m_checkCategories, "m_checkCategories");
            this.m_checkCategories.Name = "m_checkCategories";
            this.m_checkCategories.CheckStateChanged += new System.EventHandler(this.m_checkCategories_Click);
            // 
            // lblRegText
            // 
            resources.ApplyResources(this.lblRegText, "lblRegText");
            this.lblRegText.Name = "lblRegText";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.Name = "label1";
            // 
            // m_pictureBoxReg
            // 
            resources.ApplyResources(this.m_pictureBoxReg, "m_pictureBoxReg");
            this.m_pictureBoxReg.Name = "m_pictureBoxReg";
            this.m_pictureBoxReg.TabStop = false;
            // 
            // m_checkMessages
            // 
            resources.ApplyResources(this.m_checkMessages, "m_checkMessages");
            this.m_checkMessages.Name = "m_checkMessages";
            this.m_checkMessages.CheckStateChanged += new System.EventHandler(this.m_checkMessages_Click);
            // 
            // m_checkDatabases
            // 
            resources.ApplyResources(this.m_checkDatabases, "m_checkDatabases");
            this.m_checkDatabases.Name = "m_checkDatabases";
            this.m_checkDatabases.CheckStateChanged += new System.EventHandler(this.m_checkDatabases_Click);
            // 
            // m_checkSqlServerAgent
            // 
            resources.ApplyResources(this.m_checkSqlServerAgent, "m_checkSqlServerAgent");
            this.m_checkSqlServerAgent.Name = "m_checkSqlServerAgent";
            this.m_checkSqlServerAgent.CheckStateChanged += new System.EventHandler(this.m_checkSqlServerAgent_Click);
            // 
            // m_checkLinked
            // 
            resources.ApplyResources(this.m_checkLinked, "m_checkLinked");
            this.m_checkLinked.Name = "m_checkLinked";
            this.m_checkLinked.CheckStateChanged += new System.EventHandler(this.m_checkLinked_Click);
            // 
            // m_checkAlerts
            // 
            resources.ApplyResources(this.m_checkAlerts, "m_checkAlerts");
            this.m_checkAlerts.Name = "m_checkAlerts";
            this.m_checkAlerts.CheckStateChanged += new System.EventHandler(this.m_checkAlerts_Click);
            // 
            // m_checkJobs
            // 
            resources.ApplyResources(this.m_checkJobs, "m_checkJobs");
            this.m_checkJobs.Name = "m_checkJobs";
            this.m_checkJobs.CheckStateChanged += new System.EventHandler(this.m_checkJobs_Click);
            // 
            // m_checkOperators
            // 
            resources.ApplyResources(this.m_checkOperators, "m_checkOperators");
            this.m_checkOperators.Name = "m_checkOperators";
            this.m_checkOperators.CheckStateChanged += new System.EventHandler(this.m_checkOperators_Click);
            // 
            // m_checkRoles
            // 
            resources.ApplyResources(this.m_checkRoles, "m_checkRoles");
            this.m_checkRoles.Name = "m_checkRoles";
            this.m_checkRoles.CheckStateChanged += new System.EventHandler(this.m_checkRoles_Click);
            // 
            // m_checkLogins
            // 
            resources.ApplyResources(this.m_checkLogins, "m_checkLogins");
            this.m_checkLogins.Name = "m_checkLogins";
            this.m_checkLogins.CheckStateChanged += new System.EventHandler(this.m_checkLogins_Click);
            // 
            // m_checkLocalPackages
            // 
            resources.ApplyResources(this.m_checkLocalPackages, "m_checkLocalPackages");
            this.m_checkLocalPackages.Name = "m_checkLocalPackages";
            this.m_checkLocalPackages.CheckStateChanged += new System.EventHandler(this.m_checkLocalPackages_Click);
            // 
            // m_checkMetadata
            // 
            resources.ApplyResources(this.m_checkMetadata, "m_checkMetadata");
            this.m_checkMetadata.Name = "m_checkMetadata";
            this.m_checkMetadata.CheckStateChanged += new System.EventHandler(this.m_checkMetadata_Click);
            // 
            // m_checkConfiguration
            // 
            resources.ApplyResources(this.m_checkConfiguration, "m_checkConfiguration");
            this.m_checkConfiguration.Name = "m_checkConfiguration";
            this.m_checkConfiguration.CheckStateChanged += new System.EventHandler(this.m_checkConfiguration_Click);
            // 
            // m_checkDts
            // 
            resources.ApplyResources(this.m_checkDts, "m_checkDts");
            this.m_checkDts.Name = "m_checkDts";
            this.m_checkDts.CheckStateChanged += new System.EventHandler(this.m_checkDts_Click);
            // 
            // m_checkSecurity
            // 
            resources.ApplyResources(this.m_checkSecurity, "m_checkSecurity");
            this.m_checkSecurity.Name = "m_checkSecurity";
            this.m_checkSecurity.CheckStateChanged += new System.EventHandler(this.m_checkSecurity_Click);
            // 
            // m_checkCredentials
            // 
            resources.ApplyResources(this.m_checkCredentials, "m_checkCredentials");
            this.m_checkCredentials.Name = "m_checkCredentials";
            this.m_checkCredentials.CheckStateChanged += new System.EventHandler(this.m_checkCredentials_Click);
            // 
            // m_checkServerObjects
            // 
            resources.ApplyResources(this.m_checkServerObjects, "m_checkServerObjects");
            this.m_checkServerObjects.Name = "m_checkServerObjects";
            this.m_checkServerObjects.CheckStateChanged += new System.EventHandler(this.m_checkServerObjects_Click);
            // 
            // m_checkEndpoints
            // 
            resources.ApplyResources(this.m_checkEndpoints, "m_checkEndpoints");
            this.m_checkEndpoints.Name = "m_checkEndpoints";
            this.m_checkEndpoints.CheckStateChanged += new System.EventHandler(this.m_checkEndpoints_Click);
            // 
            // m_checkTriggers
            // 
            resources.ApplyResources(this.m_checkTriggers, "m_checkTriggers");
            this.m_checkTriggers.Name = "m_checkTriggers";
            this.m_checkTriggers.CheckStateChanged += new System.EventHandler(this.m_checkTriggers_Click);
            // 
            // m_checkAgent
            // 
            resources.ApplyResources(this.m_checkAgent, "m_checkAgent");
            this.m_checkAgent.Name = "m_checkAgent";
            this.m_checkAgent.CheckStateChanged += new System.EventHandler(this.m_checkAgent_Click);
            // 
            // m_checkProxies
            // 
            resources.ApplyResources(this.m_checkProxies, "m_checkProxies");
            this.m_checkProxies.Name = "m_checkProxies";
            this.m_checkProxies.CheckStateChanged += new System.EventHandler(this.m_checkProxies_Click);
            // 
            // m_checkSchedules
            // 
            resources.ApplyResources(this.m_checkSchedules, "m_checkSchedules");
            this.m_checkSchedules.Name = "m_checkSchedules";
            this.m_checkSchedules.CheckStateChanged += new System.EventHandler(this.m_checkSchedules_Click);
            // 
            // m_checkManagement
            // 
            resources.ApplyResources(this.m_checkManagement, "m_checkManagement");
            this.m_checkManagement.Name = "m_checkManagement";
            this.m_checkManagement.CheckStateChanged += new System.EventHandler(this.m_checkManagement_Click);
            // 
            // m_checkDatabaseMail
            // 
            resources.ApplyResources(this.m_checkDatabaseMail, "m_checkDatabaseMail");
            this.m_checkDatabaseMail.Name = "m_checkDatabaseMail";
            this.m_checkDatabaseMail.CheckStateChanged += new System.EventHandler(this.m_checkDatabaseMail_Click);
            // 
            // m_checkNotifServ
            // 
            resources.ApplyResources(this.m_checkNotifServ, "m_checkNotifServ");
            this.m_checkNotifServ.Name = "m_checkNotifServ";
            this.m_checkNotifServ.CheckStateChanged += new System.EventHandler(this.m_checkNotifServ_Click);
            // 
            // OptionObjects
            // 
            this.Controls.Add(this.m_checkManagement);
            this.Controls.Add(this.m_checkNotifServ);
            this.Controls.Add(this.m_checkDatabaseMail);
            this.Controls.Add(this.m_checkSchedules);
            this.Controls.Add(this.m_checkProxies);
            this.Controls.Add(this.m_checkAgent);
            this.Controls.Add(this.m_checkCredentials);
            this.Controls.Add(this.m_checkTriggers);
            this.Controls.Add(this.m_checkEndpoints);
            this.Controls.Add(this.m_checkServerObjects);
            this.Controls.Add(this.m_checkSecurity);
            this.Controls.Add(this.m_checkDts);
            this.Controls.Add(this.m_radioExisting);
            this.Controls.Add(this.m_radioAll);
            this.Controls.Add(this.m_checkCategories);
            this.Controls.Add(this.lblRegText);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_pictureBoxReg);
            this.Controls.Add(this.m_checkMessages);
            this.Controls.Add(this.m_checkDatabases);
            this.Controls.Add(this.m_checkSqlServerAgent);
            this.Controls.Add(this.m_checkAlerts);
            this.Controls.Add(this.m_checkLinked);
            this.Controls.Add(this.m_checkJobs);
            this.Controls.Add(this.m_checkOperators);
            this.Controls.Add(this.m_checkRoles);
            this.Controls.Add(this.m_checkLogins);
            this.Controls.Add(this.m_checkLocalPackages);
            this.Controls.Add(this.m_checkMetadata);
            this.Controls.Add(this.m_checkConfiguration);
            resources.ApplyResources(this, "$this");
            this.Name = "OptionObjects";
            this.Controls.SetChildIndex(this.m_checkConfiguration, 0);
            this.Controls.SetChildIndex(this.m_checkMetadata, 0);
            this.Controls.SetChildIndex(this.m_checkLocalPackages, 0);
            this.Controls.SetChildIndex(this.m_checkLogins, 0);
            this.Controls.SetChildIndex(this.m_checkRoles, 0);
            this.Controls.SetChildIndex(this.m_checkOperators, 0);
            this.Controls.SetChildIndex(this.m_checkJobs, 0);
            this.Controls.SetChildIndex(this.m_checkLinked, 0);
            this.Controls.SetChildIndex(this.m_checkAlerts, 0);
            this.Controls.SetChildIndex(this.m_checkSqlServerAgent, 0);
            this.Controls.SetChildIndex(this.m_checkDatabases, 0);
            this.Controls.SetChildIndex(this.m_checkMessages, 0);
            this.Controls.SetChildIndex(this.m_pictureBoxReg, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.lblRegText, 0);
            this.Controls.SetChildIndex(this.m_checkCategories, 0);
            this.Controls.SetChildIndex(this.m_radioAll, 0);
            this.Controls.SetChildIndex(this.m_radioExisting, 0);
            this.Controls.SetChildIndex(this.m_checkDts, 0);
            this.Controls.SetChildIndex(this.m_checkSecurity, 0);
            this.Controls.SetChildIndex(this.m_checkServerObjects, 0);
            this.Controls.SetChildIndex(this.m_checkEndpoints, 0);
            this.Controls.SetChildIndex(this.m_checkTriggers, 0);
            this.Controls.SetChildIndex(this.m_checkCredentials, 0);
            this.Controls.SetChildIndex(this.m_checkAgent, 0);
            this.Controls.SetChildIndex(this.m_checkProxies, 0);
            this.Controls.SetChildIndex(this.m_checkSchedules, 0);
            this.Controls.SetChildIndex(this.m_checkDatabaseMail, 0);
            this.Controls.SetChildIndex(this.m_checkNotifServ, 0);
            this.Controls.SetChildIndex(this.m_checkManagement, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxReg)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Connects the base class RestoreDefaults event to the handler that checks every box.
        /// </summary>
        private void MyInitializeComponent()
        {
            this.RestoreDefaults += new EventHandler(ButtonRestoreDefault_Click);
        }
        #endregion


        
        /// <summary>
        /// set
        /// </summary>
        private void invalidateView()
        {
            // Assigning CheckState to a group box raises its CheckStateChanged. Unmuted, the group
            // handler would copy the box's Checked value to the children, and Checked is true for
            // Indeterminate, so a partial selection would turn into all-checked.
            m_initMode = true;

            // Data
            m_checkDts.CheckState       = getCheckState(m_checkMetadata.Checked, m_checkLocalPackages.Checked);
            // Each group gets Checked when all of its children are checked, Unchecked when none
            // are, and Indeterminate otherwise.
            m_checkSecurity.CheckState  = getCheckState(m_checkLogins.Checked, m_checkRoles.Checked, m_checkCredentials.Checked);
            m_checkServerObjects.CheckState = getCheckState(m_checkEndpoints.Checked, m_checkLinked.Checked, m_checkTriggers.Checked);
            // Management has one child, so no params values are passed and its state can only be
            // Checked or Unchecked, never Indeterminate.
            m_checkManagement.CheckState = getCheckState(m_checkDatabaseMail.Checked);
            m_checkAgent.CheckState = getCheckState(m_checkSqlServerAgent.Checked, m_checkMessages.Checked, m_checkCategories.Checked, m_checkProxies.Checked, m_checkOperators.Checked, m_checkSchedules.Checked, m_checkJobs.Checked, m_checkAlerts.Checked);

            // UI
            m_radioAll.Enabled = m_checkDatabases.Checked;
            // The radio choice only matters when databases are compared, so both radios follow the
            // Databases box.
            m_radioExisting.Enabled = m_checkDatabases.Checked;

            // The flag is cleared unconditionally, so a caller that set it before calling
            // invalidateView will find it false afterwards; the group handlers clear it themselves
            // before calling.
            m_initMode = false;
        }

        /// <summary>
        /// Compute the tri state of a state collection
        /// </summary>
        private CheckState getCheckState(bool value, params bool[] values)
        {
            // Starts from the first value so the result is defined even with an empty params
            // array. For example, value true and values {true, false}: the false clears
            // allChecked, the true clears allUnchecked, so the result is Indeterminate.
            bool allChecked = value;
            bool allUnchecked = !value;

            foreach (bool isChecked in values)
            {
                if(isChecked)
                    allUnchecked = false;
                else
                    allChecked = false;    
            }

            if(allChecked)
                return System.Windows.Forms.CheckState.Checked;
            if(allUnchecked)
                return System.Windows.Forms.CheckState.Unchecked;
            return System.Windows.Forms.CheckState.Indeterminate;
        }

        /// <summary>
        /// Sets or clears the one bit of RegistrationTypes that matches the box; all other bits are
        /// unchanged.
        /// </summary>
        private void setValue(CheckBox box, Enumerators.RegistrationType value)
        {
            if (box.Checked)
            {
                Settings.Project.RegistrationTypes |= value;
            }
            else
            {
                Settings.Project.RegistrationTypes &= ~value;
            }
        }

        /// <summary>
        /// The box is checked when any bit of the given value is set in RegistrationTypes.
        /// </summary>
        private void getValue(CheckBox box, Enumerators.RegistrationType value)
        {
            box.Checked = ((Settings.Project.RegistrationTypes & value) != 0);
        }
        #endregion private Methods...
        #endregion Methods...
        #region Event-handlers...
		
        /// <summary>
        /// Configuration belongs to no group, so recomputing only keeps the view consistent.
        /// </summary>
        private void m_checkConfiguration_Click(object sender, EventArgs e)
        {
            if(!m_initMode)
                invalidateView();
        }

        /// <summary>
        /// Besides the group states, this recompute enables or disables the radio pair.
        /// </summary>
        private void m_checkDatabases_Click(object sender, EventArgs e)
        {
            if(!m_initMode)
                invalidateView();
        }

        /// <summary>
        /// A user change on a group copies its Checked value to each child with the handlers muted.
        /// The view is then recomputed once, so the group settles to Checked or Unchecked to match
        /// its children.
        /// </summary>
        private void m_checkDts_Click(object sender, EventArgs e)
        {
            if(!m_initMode)
            {
                m_initMode = true;

                m_checkMetadata.Checked = m_checkDts.Checked;
                m_checkLocalPackages.Checked = m_checkDts.Checked;

                m_initMode = false;
                invalidateView();
            }
        }

        /// <summary>
        /// A leaf change recomputes its group's tri-state; the same pattern holds for each leaf
        /// handler below.
        /// </summary>
        private void m_checkMetadata_Click(object sender, EventArgs e)
        {
            if (!m_initMode)
                invalidateView();
        }

        private void m_checkLocalPackages_Click(object sender, EventArgs e)
        {
            if (!m_initMode)
                invalidateView();
        }

        /// <summary>
        /// Same push-down as the Dts group, for logins, roles and credentials.
        /// </summary>
        private void m_checkSecurity_Click(object sender, EventArgs e)
        {
            if(!m_initMode)
            {
                m_initMode = true;

                m_checkLogins.Checked = m_checkSecurity.Checked;
                m_checkRoles.Checked = m_checkSecurity.Checked;
                m_checkCredentials.Checked = m_checkSecurity.Checked;
                
                m_initMode = false;
                invalidateView();
            }
        }

        private void m_checkLogins_Click(object sender, EventArgs e)
        {
            if (!m_initMode)
                invalidateView();
        }

        private void m_checkRoles_Click(object sender, EventArgs e)
        {
            if (!m_initMode)
                invalidateView();
        }

        private void m_checkCredentials_Click(object sender, EventArgs e)
        {
            if (!m_initMode)
                invalidateView();
        }

        /// <summary>
        /// Same push-down, for endpoints, linked servers and triggers.
        /// </summary>
        private void m_checkServerObjects_Click(object sender, EventArgs e)
        {
            if(!m_initMode)
            {
                m_initMode = true;

                m_checkEndpoints.Checked = m_checkServerObjects.Checked;
                m_checkLinked.Checked = m_checkServerObjects.Checked;
                m_checkTriggers.Checked = m_checkServerObjects.Checked;
                
                m_initMode = false;
                invalidateView();
            }
        }

        private void m_checkEndpoints_Click(object sender, EventArgs e)
        {
            if (!m_initMode)
                invalidateView();
        }

        private void m_checkLinked_Click(object sender, EventArgs e)
        {
            if (!m_initMode)
                invalidateView();
        }

        private void m_checkTriggers_Click(object sender, EventArgs e)
        {
            if (!m_initMode)
                invalidateView();
        }

        /// <summary>
        /// Single-child group: the Database Mail box simply mirrors it.
        /// </summary>
        private void m_checkManagement_Click(object sender, EventArgs e)
        {
            if(!m_initMode)
            {
                m_initMode = true;

                m_checkDatabaseMail.Checked = m_checkManagement.Checked;
                m_initMode = false;
                invalidateView();
            }
        }

        private void m_checkDatabaseMail_Click(object sender, EventArgs e)
        {
            if (!m_initMode)
                invalidateView();
        }

        /// <summary>
        /// Pushes the Agent group state to all eight agent-related children, matching the eight
        /// values passed to getCheckState in invalidateView.
        /// </summary>
        private void m_checkAgent_Click(object sender, EventArgs e)
        {
            if(!m_initMode)
            {
                m_initMode = true;

                m_checkSqlServerAgent.Checked = m_checkAgent.Checked;
                m_checkMessages.Checked = m_checkAgent.Checked;
                m_checkCategories.Checked = m_checkAgent.Checked;
                m_checkProxies.Checked = m_checkAgent.Checked;
                m_checkOperators.Checked = m_checkAgent.Checked;
                m_checkSchedules.Checked = m_checkAgent.Checked;
                m_checkJobs.Checked = m_checkAgent.Checked;
                m_checkAlerts.Checked = m_checkAgent.Checked;

                m_initMode = false;
                invalidateView();
            }
        }

        private void m_checkSqlServerAgent_Click(object sender, EventArgs e)
        {
            if (!m_initMode)
                invalidateView();
        }

        private void m_checkMessages_Click(object sender, EventArgs e)
        {
            if (!m_initMode)
                invalidateView();
        }

        private void m_checkCategories_Click(object sender, EventArgs e)
        {
            if (!m_initMode)
                invalidateView();
        }

        private void m_checkProxies_Click(object sender, EventArgs e)
        {
            if (!m_initMode)
                invalidateView();
        }

        private void m_checkOperators_Click(object sender, EventArgs e)
        {
            if (!m_initMode)
                invalidateView();
        }

        private void m_checkSchedules_Click(object sender, EventArgs e)
        {
            if (!m_initMode)
                invalidateView();
        }

        private void m_checkJobs_Click(object sender, EventArgs e)
        {
            if (!m_initMode)
                invalidateView();
        }

        private void m_checkAlerts_Click(object sender, EventArgs e)
        {
            if (!m_initMode)
                invalidateView();
        }

        /// <summary>
        /// Notification services belongs to no group, like Configuration.
        /// </summary>
        private void m_checkNotifServ_Click(object sender, EventArgs e)
        {
            if (!m_initMode)
                invalidateView();
        }
        
        /// <summary>
        /// Checks every box and selects All without setting m_initMode, so each assignment fires
        /// its handler and recomputes the view. The final result is every group Checked. Settings
        /// change only when Save is called later.
        /// </summary>
        private void ButtonRestoreDefault_Click(object sender, EventArgs e)
        {
            m_checkAgent.Checked = true;
            m_checkAlerts.Checked = true;
            m_checkCategories.Checked = true;
            m_checkConfiguration.Checked = true;
            m_checkCredentials.Checked = true;
            m_checkDatabaseMail.Checked = true;
            m_checkDatabases.Checked = true;
            m_checkDts.Checked = true;
            m_checkEndpoints.Checked = true;
            m_checkJobs.Checked = true;
            m_checkLinked.Checked = true;
            m_checkLocalPackages.Checked = true;
            m_checkLogins.Checked = true;
            m_checkManagement.Checked = true;
            m_checkMessages.Checked = true;
            m_checkMetadata.Checked = true;
            m_checkNotifServ.Checked = true;
            m_checkOperators.Checked = true;
            m_checkProxies.Checked = true;
            m_checkRoles.Checked = true;
            m_checkSchedules.Checked = true;
            m_checkSecurity.Checked = true;
            m_checkServerObjects.Checked = true;
            m_checkSqlServerAgent.Checked = true;
            m_checkTriggers.Checked = true;
            // Selecting All clears Existing because radio buttons that share a container are
            // mutually exclusive when AutoCheck is on.
            m_radioAll.Checked = true;
        }
		
        #endregion Event-handlers...

    }
}
