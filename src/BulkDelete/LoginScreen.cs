/*
 * Drives a borderless three-step window that signs in to a CRM deployment, lets the user pick an
 * organization, and then counts or bulk-deletes the records of each entity listed in
 * EntitiesList.xml. Each step is a panel, and the handlers move between steps by toggling Visible.
 * The steps are the login panel (with the on-premises fields inside it and the online fields as a
 * separate form-level panel), the organization list, and the delete/retrieve panel. btnLogin_Click
 * builds a discovery URL and fills the organization list. btnOrgsLogin_Click then builds the
 * organization service URL and connects through HelperClass, and only after that are the delete
 * and retrieve handlers reachable, working through HelperClass._service. Most handlers append
 * lines to traceLogText, which the close handlers write to a file when a TracePath setting exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using BulkDelete.HelperClass;
using Microsoft.Crm.Sdk.Messages;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Messages;
using Microsoft.Xrm.Sdk.Query;
using Label = System.Windows.Forms.Label;

namespace BulkDelete
{
    public partial class LoginScreen : Form
    {
        #region Private variable Declaration
        private PictureBox pictureBox1;
        private Panel pnlLogin;
        private Label label1;
        private Label label2;
        private Label lblServer;
        private RadioButton rbtnOffice365;
        private RadioButton rbtnOnPremises;
        private Label lblDeploymentType;
        private Label lblLogin;
        private TextBox txtServer;
        private TextBox txtPort;
        private Label lblPort;
        private Label lblAuthenticationSource;
        private CheckBox chkSSL;
        private TextBox txtOnPremisesUserName;
        private Label lblOnPremisesUserName;
        private Button btnLogin;
        private CheckBox chkUseDefaultCredentials;
        private ComboBox cmbBoxAuthenticationSource;
        private CheckBox chkBoxDisplayListOfOrgs;
        private TextBox txtOnPremisesDomain;
        private Label lblDomain;
        private TextBox txtOnPremisesPassword;
        private Label lblOnPremisesPassword;
        private Button btnCancel;
        private Label lblClose;
        private Label lblMinimize;
        private Panel pnlOrgsList;
        private Label label5;
        private ListBox lstBoxOrgList;
        private Button btnOrgsCancel;
        private Button btnOrgsLogin;
        private Panel pnlDeleteRetrieve;
        private Button btnDelCancel;
        private Button btnDelete;
        private Label lbl;
        private Button btnRetrieve;
        private DataGridView dGVDeleteRetrieveStatus;
        private Panel pnlOnlineLogin;
        private TextBox txtOnlinePassword;
        private Label lblOnlinePassword;
        private TextBox txtOnlineUserName;
        private Label lblOnlineUserName;
        private ComboBox cmbOnlineRegion;
        private Label lblOnlineRegion;
        private CheckBox chkBoxOnlineDisplayListOfOrgs;
        private Panel pnlOnPremisesLogin;
        /// <summary>
        /// Copied from the text box in btnLogin_Click and read again in btnOrgsLogin_Click, so the
        /// organization URL is built from the same server that served discovery.
        /// </summary>
        private string serverName;
        /// <summary>
        /// Holds txtPort.Text exactly as typed, possibly empty; an empty value means neither URL
        /// gets a colon-and-port part.
        /// </summary>
        private string port;
        /// <summary>
        /// User name and password are set in both login branches, but domain is set only for
        /// on-premises logins without default credentials; with default credentials none of the
        /// three is set, and the connect calls don't use them.
        /// </summary>
        private string userName;
        private string password;
        private string domain;
        private Label lblOrgName;
        /// <summary>
        /// Read from the TracePath app setting. When it is set, the constructor appends a
        /// time-stamped file name by plain concatenation, so the setting needs a trailing directory
        /// separator for the file to land inside that folder. When it is missing or empty, no log
        /// file is written.
        /// </summary>
        public string tracePath = ConfigurationManager.AppSettings["TracePath"];
        public string traceFileName = string.Empty;
        /// <summary>
        /// Grows for the whole session and is kept in memory; it goes to disk in one call when
        /// lblClose, btnCancel, btnOrgsCancel or btnDelCancel is clicked.
        /// </summary>
        public string traceLogText = string.Empty;
        #endregion
        #region Properties
        /// <summary>
        /// Sets and gets Server Name
        /// </summary>
        public string ServerName
        {
            set { serverName = value; }
            get { return serverName; }
        }
        /// <summary>
        /// Sets and gets Port 
        /// </summary>
        public string Port
        {
            set { port = value; }
            get { return port; }
        }

        /// <summary>
        /// Sets and gets User Name
        /// </summary>
        public string UserName
        {
            set { userName = value; }
            get { return userName; }
        }
        /// <summary>
        /// Sets and gets password
        /// </summary>
        public string Password
        {
            set { password = value; }
            get { return password; }
        }
        /// <summary>
        /// Sets and gets Domain
        /// </summary>
        public string Domain
        {
            set { domain = value; }
            get { return domain; }
        }
        #endregion
        #region Entity Class

        /// <summary>
        /// Row type for the grid during a delete. The grid builds its columns from these property
        /// names, and btnDelete_Click looks the columns up by the strings DisplayName, Status and
        /// JobId, so renaming a property breaks those lookups.
        /// </summary>
        public class EntityStatus
        {
            private string displayName;
            private string status;
            private Guid jobId;
            public string DisplayName
            {
                get
                {
                    return displayName;
                }
                set
                {
                    displayName = value;
                }
            }
            public string Status
            {
                get
                {
                    return status;
                }
                set
                {
                    status = value;
                }
            }
            public Guid JobId
            {
                get
                {
                    return jobId;
                }
                set
                {
                    jobId = value;
                }
            }
        }
        /// <summary>
        /// Row type for the grid after a retrieve. RecordCount is a string so that a row can hold
        /// either a number or the text Retrieve Failed, and btnRetrieve_Click sizes columns by
        /// these property names.
        /// </summary>
        public class EntityRecordCount
        {
            private string entityName;
            private string recordCount;
            public string EntityName
            {
                get
                {
                    return entityName;
                }
                set
                {
                    entityName = value;
                }
            }
            public string RecordCount
            {
                get
                {
                    return recordCount;
                }
                set
                {
                    recordCount = value;
                }
            }
        }
        /// <summary>
        /// One entry of EntitiesList.xml. DisplayName labels the grid row and is passed to the
        /// delete job, and SchemaName is the name used in queries and, with id appended, as the
        /// column to fetch.
        /// </summary>
        public class EntitiesList
        {
            private string displayName;
            private string schemaName;
            public string DisplayName
            {
                set { displayName = value; }
                get { return displayName; }
            }
            public string SchemaName
            {
                set { schemaName = value; }
                get { return schemaName; }
            }
        }
        /// <summary>
        /// One entry of RegionsList.xml bound to the region combo box: OrgName is what the user
        /// sees, and OrgValue becomes SelectedValue, which both online URLs place before
        /// .dynamics.com.
        /// </summary>
        public class RegionsList
        {
            private string orgName;
            private string orgValue;
            public string OrgName
            {
                set { orgName = value; }
                get { return orgName; }
            }
            public string OrgValue
            {
                set { orgValue = value; }
                get { return orgValue; }
            }
        }
        #endregion
        /// <summary>
        /// Gets entity schema and display name from the xml
        /// </summary>
        /// <returns>list of entities display and schema names as list of EntitiesList type</returns>
        private List<EntitiesList> EntityList()
        {
            List<EntitiesList> entitiesLists = new List<EntitiesList>();
            // The path is relative, so the file is looked up in the process's current directory.
            // Each child of the EntityList root becomes one entry in document order, whatever its
            // element name. A child missing either attribute makes Attribute return null and
            // .Value throw, which ends the whole load.
            XDocument xmlDoc = XDocument.Load("EntitiesList.xml");
            foreach (XElement ele in xmlDoc.Elements("EntityList").Elements())
            {
                entitiesLists.Add(new EntitiesList()
                {
                    DisplayName = ele.Attribute("DisplayName").Value,
                    SchemaName = ele.Attribute("SchemaName").Value
                });
            }
            return entitiesLists;
        }

        /// <summary>
        /// Gets entity display names from the xml with an initial status
        /// </summary>
        /// <returns>list of entity display and status</returns>
        private List<EntityStatus> EntitiesStatusList()
        {
            List<EntityStatus> entitiesList = new List<EntityStatus>();
            // Reads the same file in the same order as EntityList, so btnDelete_Click can use an
            // entity's position in one list as its row index in the grid bound to the other. Every
            // row starts as InProgress with an empty job id.
            XDocument xmlDoc = XDocument.Load("EntitiesList.xml");
            foreach (XElement ele in xmlDoc.Elements("EntityList").Elements())
            {
                entitiesList.Add(new EntityStatus()
                {
                    DisplayName = ele.Attribute("DisplayName").Value,
                    Status = "InProgress",
                    JobId = Guid.Empty
                });
            }
            return entitiesList;
        }

        public LoginScreen()
        {
            InitializeComponent();
            // Active Directory is the combo's only item and the combo is disabled, so this just
            // shows it as the fixed choice.
            cmbBoxAuthenticationSource.SelectedItem = "Active Directory";
            // Only the login panel starts visible; the other panels are shown later by the login
            // and organization handlers.
            pnlOrgsList.Visible = false;
            pnlDeleteRetrieve.Visible = false;
            pnlOnlineLogin.Visible = false;
            // The designer checks this box before it attaches
            // chkUseDefaultCredentials_CheckedChanged, so that handler never runs for the initial
            // state, and the credential fields are disabled here instead.
            if (chkUseDefaultCredentials.Checked)
            {
                txtOnPremisesDomain.Enabled = txtOnPremisesUserName.Enabled = txtOnPremisesPassword.Enabled = false;
            }
            if (!string.IsNullOrEmpty(tracePath))
            {
                // The name carries the start time on a 12-hour clock with an AM/PM marker, using
                // hyphens and an underscore instead of colons so that it stays a valid file name.
                // The invariant culture keeps the digits and marker the same on every locale.
                traceFileName = "Unified Service Desk Configuration Delete Tool Logs - " + string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd_hh-mm-ss-tt}", DateTime.Now) + ".txt";
                tracePath += traceFileName;
            }
        }

        #region Events
        /// <summary>
        /// On click on close(x) button, it closes the application 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblClose_Click(object sender, EventArgs e)
        {
            //Creating log files
            if (!string.IsNullOrEmpty(tracePath))
            {
                // WriteAllText replaces any file already at that path. Each session gets its own
                // time-stamped name, so separate runs only collide if they start within the same
                // second. Application.Exit follows Close so that the whole application ends, not
                // just this form.
                File.WriteAllText(tracePath, traceLogText);
            }
            this.Close();
            Application.Exit();
        }
        /// <summary>
        /// To load the online region names for the dropdown list
        /// </summary>
        /// <returns></returns>
        private List<RegionsList> BindRegionsData()
        {
            // Initialize the object for the regions xml class
            List<RegionsList> regionsList = new List<RegionsList>();
            XDocument xmlDoc = XDocument.Load("RegionsList.xml");
            // Each child of the DiscoService root needs Name and Value attributes, and the list
            // keeps file order, which is the order the combo box shows.
            foreach (XElement ele in xmlDoc.Elements("DiscoService").Elements())
            {
                regionsList.Add(new RegionsList()
                {
                    OrgName = ele.Attribute("Name").Value,
                    OrgValue = ele.Attribute("Value").Value,
                });
            }
            return regionsList;
        }
        /// <summary>
        /// on click on login button, actual service call functionality
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLogin_Click(object sender, EventArgs e)
        {
            try
            {
                string discoveryUrl = string.Empty;
                List<string> orgs = new List<string>();
                // Disabled against a second click while the discovery call runs. Each validation
                // exit and the catch enable it again; on success it stays disabled because its
                // panel is hidden.
                btnLogin.Enabled = false;
                traceLogText += "Main Screen Login" + Environment.NewLine;
                traceLogText += "-------------------------------------------------------------------------------" + Environment.NewLine;
                // The radio button picks the branch, not which panel happens to be visible:
                // on-premises uses the server fields, and otherwise the online host comes from the
                // user name and region.
                if (rbtnOnPremises.Checked)
                {
                    traceLogText += "OnPremises Option Checked" + Environment.NewLine;
                    ServerName = txtServer.Text;
                    Port = txtPort.Text;
                    traceLogText += "Check for Server Name" + Environment.NewLine;
                    // Only the server name is required; an empty port is allowed and simply left
                    // out of the URL.
                    if (string.IsNullOrEmpty(ServerName))
                    {
                        MessageBox.Show("Enter Server Name");
                        btnLogin.Enabled = true;
                        return;
                    }
                    traceLogText += "Check for Use Default Credentials" + Environment.NewLine;
                    // Without default credentials, domain, user name and password must all be
                    // non-empty; a value made only of spaces passes this check.
                    if (!chkUseDefaultCredentials.Checked)
                    {
                        traceLogText += "Use Default Credentials not checked" + Environment.NewLine;
                        if (string.IsNullOrEmpty(txtOnPremisesDomain.Text) || string.IsNullOrEmpty(txtOnPremisesUserName.Text) || string.IsNullOrEmpty(txtOnPremisesPassword.Text))
                        {
                            MessageBox.Show("Please provide User Name/ Password/ Domain and try again");
                            btnLogin.Enabled = true;
                            return;
                        }
                        UserName = txtOnPremisesUserName.Text;
                        Password = txtOnPremisesPassword.Text;
                        Domain = txtOnPremisesDomain.Text;
                        traceLogText += "UserName, Password and Domain details received" + Environment.NewLine;
                    }
                    // For example, SSL off, server srv and port 5555 give the http scheme, then
                    // srv:5555, then the Discovery.svc path. With an empty port, the host stands
                    // alone and the scheme's default port applies.
                    if (chkSSL.Checked)
                        discoveryUrl = "https://";
                    else
                        discoveryUrl = "http://";
                    discoveryUrl += ServerName;
                    if (!string.IsNullOrEmpty(txtPort.Text))
                    {
                        Port = txtPort.Text;
                        discoveryUrl = discoveryUrl + ":" + Port;
                    }
                    discoveryUrl += "/XRMServices/2011/Discovery.svc";
                    traceLogText += "Framed DiscoveryURL :" + discoveryUrl + Environment.NewLine;
                    traceLogText += "Call GetOrganizations method to get the list of organizations" + Environment.NewLine;
                    // Default credentials use the one-argument overload, which takes no user
                    // details; otherwise the domain overload is used. An exception from either
                    // lands in the catch below, before any panel has switched.
                    if (chkUseDefaultCredentials.Checked)
                        orgs = HelperClass.HelperClass.GetOrganizations(discoveryUrl);
                    else
                        orgs = HelperClass.HelperClass.GetOrganizations(discoveryUrl, UserName, Password, Domain);
                    // The panels switch even when no organization comes back; the list then gets
                    // no data source, and the user sees it empty.
                    pnlLogin.Visible = false;
                    pnlOnPremisesLogin.Visible = false;
                    pnlOrgsList.Visible = true;
                    if (orgs != null && orgs.Count > 0)
                    {
                        traceLogText += "Bind On-premises Organizations list to lstBoxOrgList" + Environment.NewLine;
                        lstBoxOrgList.DataSource = orgs;
                    }
                }
                else
                {
                    // Online login needs only user name and password. The region combo has been
                    // bound by this point: reaching this branch means the on-premises button has
                    // changed state, which runs rbtnOnPremises_CheckedChanged.
                    if (string.IsNullOrEmpty(txtOnlineUserName.Text) || string.IsNullOrEmpty(txtOnlinePassword.Text))
                    {
                        MessageBox.Show("Please Enter User Name and Password");
                        btnLogin.Enabled = true;
                        return;
                    }
                    traceLogText += "Entered Online CRM" + Environment.NewLine;
                    UserName = txtOnlineUserName.Text;
                    Password = txtOnlinePassword.Text;
                    // A user name containing onmicrosoft (case-sensitive) selects the disco.
                    // prefix, and any other selects dev. The host is that prefix, then the
                    // selected region's value, then .dynamics.com, followed by the Discovery.svc
                    // path.
                    string dev = UserName.Contains("onmicrosoft") ? "disco." : "dev.";
                    discoveryUrl = "https://" + dev + cmbOnlineRegion.SelectedValue.ToString() + ".dynamics.com" + "/XRMServices/2011/Discovery.svc";
                    traceLogText += "Online CRM Disco URL: " + discoveryUrl + Environment.NewLine;
                    orgs = HelperClass.HelperClass.GetOrganizations(discoveryUrl, UserName, Password);
                    // The online panel sits on the form itself rather than inside pnlLogin, so
                    // hiding pnlLogin does not hide it, and it has to be hidden on its own.
                    pnlOnlineLogin.Visible = false;
                    pnlOnPremisesLogin.Visible = false;
                    pnlLogin.Visible = false;
                    pnlOrgsList.Visible = true;
                    if (orgs != null && orgs.Count > 0)
                    {
                        traceLogText += "Bind Online Organizations list to lstBoxOrgList" + Environment.NewLine;
                        lstBoxOrgList.DataSource = orgs;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a discovery error, shows the message and enables Login
                // again. The panel switch above happens only after the call returns, so the login
                // fields stay on screen.
                btnLogin.Enabled = true;
                MessageBox.Show("Error " + ex.Message);
            }
        }

        private void lblMinimize_Click(object sender, EventArgs e)
        {
            // The form has no border or caption buttons, so this label and lblClose stand in for
            // the window's minimize and close buttons.
            this.WindowState = FormWindowState.Minimized;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            //Creating log files
            if (!string.IsNullOrEmpty(tracePath))
            {
                File.WriteAllText(tracePath, traceLogText);
            }
            this.Close();
            Application.Exit();
        }

        /// <summary>
        /// Cancel on the organization list ends the whole application rather than going back to the
        /// login panel.
        /// </summary>
        private void btnOrgsCancel_Click(object sender, EventArgs e)
        {
            //Creating log files
            if (!string.IsNullOrEmpty(tracePath))
            {
                File.WriteAllText(tracePath, traceLogText);
            }
            this.Close();
            Application.Exit();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Starts at -1 and is raised first thing in each iteration, so the first entity uses
            // row 0, and the catch still sees the row of the entity that failed.
            int rowIndex = -1;
            int totalEntities = 0;
            // Tracks the jobs still being polled. Columns added without a type hold strings, so
            // the job id is parsed back into a Guid and the row number goes through
            // Convert.ToInt16 when read.
            DataTable jobIdsTable = new DataTable();
            jobIdsTable.Columns.Add("JobId");
            jobIdsTable.Columns.Add("RowNo");
            btnDelete.Enabled = false;
            btnRetrieve.Enabled = false;
            btnDelCancel.Enabled = false;
            Guid createdJobId = Guid.Empty;
            int emptyEntitiesCount = 0;
            EntityCollection entityCollection = new EntityCollection();
            // Unbinding first clears any earlier retrieve result, so even a cancelled confirmation
            // leaves the grid empty.
            dGVDeleteRetrieveStatus.DataSource = null;
            var showMessageResult = MessageBox.Show("Are you sure want to delete ?", "Delete", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
            if (!showMessageResult.Equals(DialogResult.OK))
            {
                btnDelete.Enabled = true;
                btnRetrieve.Enabled = true;
                btnDelCancel.Enabled = true;
            }
            else
            {
                traceLogText += "Entered Delete Command" + Environment.NewLine;
                List<EntitiesList> entitiesList = EntityList();
                List<EntityStatus> entityStatuses = EntitiesStatusList();
                // The grid is bound to the list itself, and rows are updated afterwards through
                // their cells, by index.
                dGVDeleteRetrieveStatus.DataSource = entityStatuses;
                dGVDeleteRetrieveStatus.AllowUserToResizeColumns = true;
                dGVDeleteRetrieveStatus.Columns["DisplayName"].Width = 195;
                dGVDeleteRetrieveStatus.Columns["Status"].Width = 180;
                // The job id stays on the row but is hidden; polling reads job ids from
                // jobIdsTable, not from the grid.
                dGVDeleteRetrieveStatus.Columns["JobId"].Visible = false;
                totalEntities = entitiesList.Count;
                traceLogText += "Total Entities List Count : " + totalEntities + Environment.NewLine;
                foreach (EntitiesList item in entitiesList)
                {
                    try
                    {
                        // Rows are matched by position, so this counter must advance exactly once
                        // per entity to stay in step with the grid.
                        rowIndex = rowIndex + 1;
                        traceLogText += "-------------------------------------------------------------------------------" + Environment.NewLine;
                        traceLogText += "Entity Display Name : " + item.DisplayName + Environment.NewLine;
                        traceLogText += "Entity Schema Name : " + item.SchemaName + Environment.NewLine;
                        // Only the primary key column is requested, taken to be the schema name
                        // plus id (account gives accountid), and the result is used just for its
                        // count.
                        entityCollection = HelperClass.HelperClass.GetCollectionForEntity(HelperClass.HelperClass._service, item.SchemaName, new ColumnSet(item.SchemaName + "id"));
                        traceLogText += "Total records Count : " + entityCollection.Entities.Count + Environment.NewLine;
                        // A job is submitted only for entities that still have records. Empty
                        // entities are marked done at once and counted in emptyEntitiesCount.
                        if (entityCollection.Entities.Count > 0)
                        {
                            // The job id goes into the hidden grid cell and, with its row index,
                            // into jobIdsTable; only the table drives polling.
                            createdJobId = HelperClass.HelperClass.GetBulkDeleteRequestJobId(HelperClass.HelperClass._service, item.DisplayName, item.SchemaName);
                            dGVDeleteRetrieveStatus.Rows[rowIndex].Cells["JobId"].Value = createdJobId;
                            jobIdsTable.Rows.Add(createdJobId, rowIndex);
                            traceLogText += "Bulk Deletion Job Id : " + createdJobId + Environment.NewLine;
                        }
                        else
                        {
                            dGVDeleteRetrieveStatus.Rows[rowIndex].Cells["Status"].Value = "Deleted Successfully";
                            emptyEntitiesCount++;
                            traceLogText += "No records Found" + Environment.NewLine;
                        }
                        traceLogText += "-------------------------------------------------------------------------------" + Environment.NewLine;
                    }
                    catch (Exception exe)
                    {
                        traceLogText += "Error in btnDelete_Click: " + exe.Message + Environment.NewLine;
                        // A failed lookup or submission marks only this row, and the loop goes on
                        // with the next entity. The buttons enabled here are disabled again below
                        // whenever not every entity was empty.
                        dGVDeleteRetrieveStatus.Rows[rowIndex].Cells["Status"].Value = "Delete Failed";
                        btnDelete.Enabled = true;
                        btnRetrieve.Enabled = true;
                        btnDelCancel.Enabled = true;
                    }
                }
                // Polling is skipped only when every entity was empty. A failed entity counts as
                // neither empty nor submitted: with three entities, one empty and two failed, 1
                // differs from 3, so the loop runs once, waits its ten seconds, finds no job rows
                // and stops.
                if (emptyEntitiesCount != entitiesList.Count)
                {
                    // Polls the jobs every 10 seconds on the calling thread. It leaves once every
                    // job row has been removed after its job has completed, or once the window has
                    // been closed. The buttons stay disabled until then.
                    btnDelete.Enabled = btnRetrieve.Enabled = btnDelCancel.Enabled = false;
                    while (true)
                    {
                        // The window's messages are handled while it waits, so that it stays
                        // responsive and can be closed.
                        for (int wait = 0; wait < 100 && !IsDisposed; wait++)
                        {
                            // 100 waits of 100 ms make the ten-second interval between rounds of
                            // status queries.
                            System.Threading.Thread.Sleep(100);
                            Application.DoEvents();
                        }
                        if (IsDisposed)
                            break;
                        traceLogText += "-------------------------------------------------------------------------------" + Environment.NewLine;
                        traceLogText += "Entered Delete Functionality" + Environment.NewLine;
                        traceLogText += "Get Jobid Status" + Environment.NewLine;
                        traceLogText += "-------------------------------------------------------------------------------" + Environment.NewLine;
                        for (int i = 0; i < jobIdsTable.Rows.Count; i++)
                        {
                            // Rows whose job id is an empty Guid are not queried.
                            if (new Guid(jobIdsTable.Rows[i]["JobId"].ToString()) != Guid.Empty)
                            {
                                traceLogText += "Job Id : " + jobIdsTable.Rows[i]["JobId"].ToString() + Environment.NewLine;
                                bool deleteStatus;
                                try
                                {
                                    deleteStatus = HelperClass.HelperClass.GetBulkDeleteRecordsStatus(HelperClass.HelperClass._service, Convert.ToString(jobIdsTable.Rows[i]["JobId"]));
                                }
                                catch (Exception exe)
                                {
                                    // A job that failed, or whose status can't be had, is polled no
                                    // longer and its row tells so.
                                    traceLogText += "Error in btnDelete_Click: " + exe.Message + Environment.NewLine;
                                    // RowNo maps the job back to its grid row, because positions
                                    // in jobIdsTable shift as rows are removed.
                                    dGVDeleteRetrieveStatus.Rows[Convert.ToInt16(jobIdsTable.Rows[i]["RowNo"])].Cells["Status"].Value = "Delete Failed";
                                    jobIdsTable.Rows.RemoveAt(i);
                                    continue;
                                }
                                traceLogText += "Get Jobid Delete Status : " + deleteStatus + Environment.NewLine;
                                if (deleteStatus)
                                {
                                    dGVDeleteRetrieveStatus.Rows[Convert.ToInt16(jobIdsTable.Rows[i]["RowNo"])].Cells["Status"].Value = "Deleted Successfully";
                                    // Removed once its status comes back true; a false status
                                    // leaves the row in place to be queried again after the next
                                    // wait.
                                    jobIdsTable.Rows.RemoveAt(i);
                                }
                            }
                        }
                        if (jobIdsTable.Rows.Count <= 0)
                            break;
                    }
                }
                // Reached when polling ends, including after the window was closed during a wait.
                btnDelete.Enabled = true;
                btnRetrieve.Enabled = true;
                btnDelCancel.Enabled = true;
            }
        }

        private void btnDelCancel_Click(object sender, EventArgs e)
        {
            //Creating log files
            if (!string.IsNullOrEmpty(tracePath))
            {
                File.WriteAllText(tracePath, traceLogText);
            }
            this.Close();
            Application.Exit();
        }

        /// <summary>
        /// Shows how many records each configured entity holds, in the order of EntitiesList.xml.
        /// An empty list leaves the grid unbound. An entity that can't be counted shows "Retrieve
        /// Failed"; any other error is only logged, and the buttons are enabled again.
        /// </summary>
        private void btnRetrieve_Click(object sender, EventArgs e)
        {
            btnDelete.Enabled = false;
            btnRetrieve.Enabled = false;
            btnDelCancel.Enabled = false;
            dGVDeleteRetrieveStatus.DataSource = null;
            try
            {
                var entitiesList = EntityList();
                List<EntityRecordCount> recordCounts = new List<EntityRecordCount>();
                if (entitiesList.Count > 0)
                {
                    var entities = new EntityCollection();
                    traceLogText += "-------------------------------------------------------------------------------" + Environment.NewLine;
                    traceLogText += "Entered Retrieve Entities Count" + Environment.NewLine;
                    traceLogText += "-------------------------------------------------------------------------------" + Environment.NewLine;
                    foreach (EntitiesList item in entitiesList)
                    {
                        traceLogText += "Entity Display Name : " + item.DisplayName + Environment.NewLine;
                        traceLogText += "Entity Schema Name : " + item.SchemaName + Environment.NewLine;
                        // An entity that can't be counted shows so in its row, and the rest are still
                        // counted.
                        string recordCount;
                        try
                        {
                            // Counts records by fetching each one's primary key through the
                            // connection in HelperClass._service; the figure is the number of
                            // entities this call returns.
                            entities = HelperClass.HelperClass.GetCollectionForEntity(HelperClass.HelperClass._service, item.SchemaName, new ColumnSet(item.SchemaName + "id"));
                            recordCount = entities.Entities.Count.ToString();
                        }
                        catch (Exception exe)
                        {
                            traceLogText += "Error in btnRetrieve_Click : " + exe.Message + Environment.NewLine;
                            recordCount = "Retrieve Failed";
                        }
                        traceLogText += "Entities Count : " + recordCount + Environment.NewLine;
                        traceLogText += "-------------------------------------------------------------------------------" + Environment.NewLine;
                        recordCounts.Add(new EntityRecordCount()
                        {
                            EntityName = item.DisplayName,
                            RecordCount = recordCount
                        });
                    }
                    // Bound once after the loop, so the grid shows nothing until every entity has
                    // been queried; the column names come from EntityRecordCount's properties.
                    dGVDeleteRetrieveStatus.DataSource = recordCounts;
                    dGVDeleteRetrieveStatus.AllowUserToResizeColumns = true;
                    dGVDeleteRetrieveStatus.Columns["EntityName"].Width = 195;
                    dGVDeleteRetrieveStatus.Columns["RecordCount"].Width = 180;
                    dGVDeleteRetrieveStatus.Visible = true;
                }
                btnDelete.Enabled = true;
                btnRetrieve.Enabled = true;
                btnDelCancel.Enabled = true;
            }
            catch (Exception ex)
            {
                traceLogText += "Error in btnRetrieve_Click : " + ex.Message + Environment.NewLine;
                btnDelete.Enabled = true;
                btnRetrieve.Enabled = true;
                btnDelCancel.Enabled = true;

            }
        }

        private void btnOrgsLogin_Click(object sender, EventArgs e)
        {
            try
            {
                string onPremisesUrl = string.Empty;
                btnOrgsLogin.Enabled = false;
                traceLogText += "-------------------------------------------------------------------------------" + Environment.NewLine;
                traceLogText += "Select Organization from Organizations list" + Environment.NewLine;
                traceLogText += "-------------------------------------------------------------------------------" + Environment.NewLine;
                // With nothing selected, the handler does nothing past logging, and the
                // organization list stays on screen.
                if (lstBoxOrgList.SelectedItem != null)
                {
                    if (rbtnOnPremises.Checked)
                    {
                        traceLogText += "Selected On-Premise Organization from List Box" + lstBoxOrgList.SelectedItem.ToString() + Environment.NewLine;
                        // Uses the same scheme, server and port as the discovery URL, read from
                        // chkSSL and the stored ServerName and Port, with the chosen organization
                        // as the first path segment. For example, SSL off, server srv, port 5555
                        // and organization org1 give http, srv:5555, /org1, then the
                        // Organization.svc path.
                        if (chkSSL.Checked)
                            onPremisesUrl += "https://";
                        else
                            onPremisesUrl += "http://";
                        onPremisesUrl += ServerName;
                        if (!string.IsNullOrEmpty(Port))
                        {
                            onPremisesUrl = onPremisesUrl + ":" + Port;
                        }
                        onPremisesUrl = onPremisesUrl + "/" + lstBoxOrgList.SelectedItem.ToString() + "/XRMServices/2011/Organization.svc";
                        traceLogText += "On-Premises Frame URL : " + onPremisesUrl + Environment.NewLine;
                        // Same credential choice as at login: the one-argument overload for
                        // default credentials, otherwise the stored user name, password and
                        // domain.
                        if (chkUseDefaultCredentials.Checked)
                            HelperClass.HelperClass.ConnectToMSCRM(onPremisesUrl);
                        else
                            HelperClass.HelperClass.ConnectToMSCRM(onPremisesUrl, UserName, Password, Domain);
                        lblOrgName.Text = "Server Name: " + ServerName + ", Organization Name: " + lstBoxOrgList.SelectedItem;
                    }
                    else
                    {
                        traceLogText += "Selected Online Organization from List Box" + lstBoxOrgList.SelectedItem.ToString() + Environment.NewLine;
                        // The online host is the selected name, then .api., then the region's
                        // value, then .dynamics.com; organization org1 in a region valued crm
                        // gives host org1.api.crm.dynamics.com.
                        var discoveryUrl = "https://";
                        discoveryUrl += lstBoxOrgList.SelectedItem.ToString();
                        discoveryUrl += ".api.";
                        discoveryUrl += cmbOnlineRegion.SelectedValue.ToString();
                        discoveryUrl += ".dynamics.com";
                        discoveryUrl += "/XRMServices/2011/Organization.svc";
                        traceLogText += "Online Frame URL : " + discoveryUrl + Environment.NewLine;
                        HelperClass.HelperClass.ConnectToMSCRM(discoveryUrl, UserName, Password);
                        lblOrgName.Text = "Online Organization Name: " + lstBoxOrgList.SelectedItem.ToString();
                    }
                    // The delete panel becomes visible only here, after ConnectToMSCRM returned
                    // without throwing, so the delete and retrieve handlers run only after that.
                    pnlOrgsList.Visible = false;
                    pnlDeleteRetrieve.Visible = true;
                }
            }
            catch (Exception ex)
            {
                // A connection error is only logged, with no message box; Login is enabled again
                // so the user can pick and try another organization.
                btnOrgsLogin.Enabled = true;
                traceLogText += "Error in btnOrgsLogin_Click : " + ex.Message + Environment.NewLine;
            }
        }
        /// <summary>
        /// When the Office365 radio button changes, it shows the online login panel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbtnOffice365_CheckedChanged(object sender, EventArgs e)
        {
            // Runs whenever this button's state changes, whether it became checked or unchecked,
            // and the handler doesn't test which.
            pnlOnPremisesLogin.Visible = false;
            pnlOnlineLogin.Visible = true;
        }

        /// <summary>
        /// When the OnPremises radio button changes, it loads the online regions and shows the on-premises login panel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbtnOnPremises_CheckedChanged(object sender, EventArgs e)
        {
            // Also runs on every change of this button, checked or unchecked, and rebinds the
            // region list each time. The designer checks this button before attaching the handler,
            // so the list is first loaded when the user first switches to Office 365.
            cmbOnlineRegion.DataSource = BindRegionsData();
            cmbOnlineRegion.DisplayMember = "OrgName";
            cmbOnlineRegion.ValueMember = "OrgValue";
            pnlOnPremisesLogin.Visible = true;
            pnlOnlineLogin.Visible = false;
        }
        /// <summary>
        /// Use the default credentials to login to on-premises CRM. When checked, the credential fields are disabled
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkUseDefaultCredentials_CheckedChanged(object sender, EventArgs e)
        {
            // Toggles the three credential boxes together. Their text is kept while they are
            // disabled, and btnLogin_Click doesn't read it while this box is checked.
            if (chkUseDefaultCredentials.Checked)
            {
                txtOnPremisesDomain.Enabled = txtOnPremisesUserName.Enabled = txtOnPremisesPassword.Enabled = false;
            }
            else
            {
                txtOnPremisesDomain.Enabled = txtOnPremisesUserName.Enabled = txtOnPremisesPassword.Enabled = true;
            }
        }
        #endregion
    }
}
