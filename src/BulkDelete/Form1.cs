/*
 * A Windows form that signs in to an organization service with a user name and password and then,
 * for entity names typed one per line, either counts each entity's records or submits a bulk
 * delete job for each entity and waits for it to finish. The static _service holds the one
 * connection every handler uses. It is set only when Connect's probe call succeeds, and only then
 * are the entity list and the count and delete buttons unlocked, so Connect must come before
 * either action. The logFile string gathers text from every click and is handed whole to
 * AddtoLogFile. GetOrganizations is separate from this flow and lists organization names through
 * the discovery service.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.ServiceModel.Description;
using System.Windows.Forms;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Discovery;
using Microsoft.Xrm.Sdk.Query;
using Microsoft.Crm.Sdk.Messages;

namespace BulkDelete
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Shared by every method here; null until a connection succeeds, and it stays set after
        /// Reset until the next Connect disposes it.
        /// </summary>
        public static IOrganizationService _service;
        /// <summary>
        /// Never cleared: each click appends to it, so every AddtoLogFile call receives the text of
        /// all earlier clicks as well.
        /// </summary>
        private string logFile = string.Empty;

        public Form1()
        {
            InitializeComponent();
            txtOrgURL.Text = "https://org.crm.example/XRMServices/2011/Organization.svc";
            txtUserId.Text = "user@tenant.example";
            txtPassword.Text = "<password>";
            // These controls stay locked until btnConnect_Click sees a non-null _service.
            rtbEntitiesName.Enabled = false;
            btnBulkDelete.Enabled = false;
            btnRetrieveCount.Enabled = false;

        }

        public void ConnectToMSCRM()
        {
            // The proxy of an earlier Connect is released before a new one is made.
            (_service as IDisposable)?.Dispose();
            _service = null;
            try
            {
                // A user name and password credential, read from the text boxes at the time
                // Connect is clicked.
                System.ServiceModel.Description.ClientCredentials credentials =
                               new System.ServiceModel.Description.ClientCredentials();

                credentials.UserName.UserName = txtUserId.Text;
                credentials.UserName.Password = txtPassword.Text;

                // For Dynamics CRM Online
                Uri serviceUri = new Uri(txtOrgURL.Text);

                // The credentials are a plain user name and password and there is no device
                // credential argument.
                Microsoft.Xrm.Sdk.Client.OrganizationServiceProxy proxy = new Microsoft.Xrm.Sdk.Client.OrganizationServiceProxy(serviceUri, null, credentials, null);
                proxy.EnableProxyTypes();
                _service = proxy;

                // A call that changes nothing shows whether the service answers these credentials.
                _service.Execute(new WhoAmIRequest());
            }
            catch (Exception ex)
            {
                // Without a working connection _service is left null, so the caller keeps the
                // controls locked.
                (_service as IDisposable)?.Dispose();
                _service = null;
                MessageBox.Show("Error while connecting to CRM " + ex.Message);
            }
        }

        private void btnBulkDelete_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(rtbEntitiesName.Text))
            {
                try
                {
                    string retrieveMulti_Text = "";

                    string entityList = rtbEntitiesName.Text;
                    // Per-entity outcomes are appended to the log as well as to richTextBox1, and
                    // failures also raise a message box.
                    logFile = logFile + "Entity List - " + entityList + "\n";

                    // Disabled while running; it is enabled again below only when the list is
                    // non-empty, and on the outer catch path it stays disabled.
                    btnBulkDelete.Enabled = false;

                    if (!String.IsNullOrEmpty(entityList))
                    {
                        // One entry per line; for "a\nb" the loop runs twice, with "a" and then
                        // "b".
                        string[] entityNameArray = entityList.Split('\n');
                        logFile = logFile + "Total Entity Array - " + entityNameArray.Length + "\n";

                        if (entityNameArray.Length > 0)
                        {
                            for (int i = 0; i < entityNameArray.Length; i++)
                            {
                                // Errors are caught for each entity, so a failed job for one name
                                // is logged and shown but the loop still moves on to the next.
                                try
                                {
                                    // The trimmed name goes to the request, while the messages
                                    // below use the line as typed.
                                    DeleteAllRecords(_service, entityNameArray[i].TrimStart().TrimEnd());

                                    retrieveMulti_Text = retrieveMulti_Text + entityNameArray[i] + " records deleted successfully\n";

                                    logFile = logFile + entityNameArray[i] + " records deleted successfully\n";

                                    this.richTextBox1.Text = retrieveMulti_Text + "\n";
                                }
                                catch (Exception ex)
                                {
                                    logFile = logFile + ex.Message + "\n";
                                    MessageBox.Show(ex.Message);
                                }
                            }
                        }

                        // Enabled again even if some entities failed, because the per-entity catch
                        // stops those errors here.
                        btnBulkDelete.Enabled = true;
                    }

                    AddtoLogFile(logFile);
                }
                catch (Exception ex)
                {
                    logFile = logFile + ex.Message + "\n";
                    AddtoLogFile(logFile);
                }
            }
            else
            {
                MessageBox.Show("Enter Entity Schema Name line by line");
            }

        }
        /// <summary>
        /// Returns every record of the entity with only the given columns. Any error, including a
        /// bad entity or column name, is rethrown with this method's name in front of the original
        /// message.
        /// </summary>
        private EntityCollection GetCollectionForEntity(
            IOrganizationService service, string entityname, ColumnSet cols)
        {
            try
            {
                QueryExpression query = new QueryExpression
                {
                    EntityName = entityname,
                    ColumnSet = cols
                };

                // The query is run on the static _service field, not on the service parameter, for
                // every page of the records.
                return HelperClass.HelperClass.RetrieveAllPages(_service.RetrieveMultiple, query);
            }
            catch (Exception exception)
            {
                throw new InvalidPluginExecutionException(
                    "An error occurred in the plug-in method (GetCollectionForEntity). "
                    + exception.Message);
            }
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            // The chained assignment empties all three text boxes.
            this.txtUserId.Text = this.txtPassword.Text = this.txtOrgURL.Text = "";

            // Unlocks the credential fields for a new Connect and locks the entity list and action
            // buttons again, as in the constructor.
            this.txtOrgURL.Enabled = this.txtPassword.Enabled = this.txtUserId.Enabled = this.btnConnect.Enabled = true;

            this.richTextBox1.Text = "";
            this.rtbEntitiesName.Enabled = false;
            this.btnBulkDelete.Enabled = false;
            this.btnRetrieveCount.Enabled = false;
        }

        /// <summary>
        /// Returns the friendly name of each organization the discovery service reports, or null,
        /// not an empty list, when it reports none, so callers must test for null.
        /// </summary>
        public static List<string> GetOrganizations(string url, string username, string password)
        {
            ClientCredentials credentials = new ClientCredentials();
            credentials.Windows.ClientCredential = (System.Net.NetworkCredential)System.Net.CredentialCache.DefaultCredentials;

            using (var serviceProxy = new Microsoft.Xrm.Sdk.Client.DiscoveryServiceProxy(new Uri(url), null, credentials, null))
            {
                // The proxy is authenticated before the request is executed; the using block
                // disposes it on every path.
                serviceProxy.Authenticate();
                var request =
                    new RetrieveOrganizationsRequest
                    {
                        AccessType =
                            Microsoft.Xrm.Sdk.Discovery.EndpointAccessType.Default,
                        Release =
                            Microsoft.Xrm.Sdk.Discovery.OrganizationRelease.Current,
                    };

                var response =
                    (RetrieveOrganizationsResponse)serviceProxy.Execute(request);


                if (response.Details.Count > 0)
                {
                    var organizations = new List<string>();
                    foreach (var orgDetail in response.Details)
                    {
                        organizations.Add(orgDetail.FriendlyName);
                    }
                    return organizations;
                }
                else
                {
                    return null;
                }
            }
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            // All three fields must be non-empty before a connection is tried.
            if (!string.IsNullOrEmpty(this.txtOrgURL.Text) && !string.IsNullOrEmpty(this.txtPassword.Text) && !string.IsNullOrEmpty(this.txtUserId.Text))
            {
                try
                {

                    logFile = logFile + "Trying to connect CRM\n";

                    // Disabled while connecting; it stays disabled after a success so the same
                    // session cannot be opened twice, and is re-enabled on either failure path so
                    // the user can retry.
                    btnConnect.Enabled = false;
                    ConnectToMSCRM();
                    // ConnectToMSCRM catches its own errors and leaves _service null when the
                    // connection failed.
                    if (_service != null)
                    {
                        logFile = logFile + "Connection Established\n";

                        this.txtOrgURL.Enabled = this.txtPassword.Enabled = this.txtUserId.Enabled = false;


                        this.rtbEntitiesName.Enabled = true;
                        this.btnBulkDelete.Enabled = true;
                        this.btnRetrieveCount.Enabled = true;
                        
                    }
                    else
                    {
                        btnConnect.Enabled = true;
                    }
                }
                catch (Exception ex)
                {
                    // This catch handles errors raised outside ConnectToMSCRM, which reports its
                    // own.
                    btnConnect.Enabled = true;
                    MessageBox.Show("Error while connecting to Organization " + ex.Message);
                }
            }
            else
            {
                MessageBox.Show("Please enter all fields and try again");
            }
        }

        public void AddtoLogFile(string Message)
        {
        }

        private void btnRetrieveCount_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(rtbEntitiesName.Text))
            {
                try
                {
                    string retrieveMulti_Text = "";
                    // Replaced for each entity; only the Count of each result is used.
                    EntityCollection collection = new EntityCollection();

                    string entityList = rtbEntitiesName.Text;

                    logFile = logFile + "Entity List - " + entityList + "\n";

                    if (!String.IsNullOrEmpty(entityList))
                    {
                        string[] entityNameArray = entityList.Split('\n');
                        // No newline is added here, so the divider line below follows on the same
                        // line of the log.
                        logFile = logFile + "Total Entity Array - " + entityNameArray.Length;
                        if (entityNameArray.Length > 0)
                        {
                            for (int i = 0; i < entityNameArray.Length; i++)
                            {
                                // A blank line names no entity.
                                if (String.IsNullOrWhiteSpace(entityNameArray[i]))
                                    continue;
                                try
                                {
                                    logFile = logFile + "---------------------------------------------------------\n";
                                    logFile = logFile + "Get Entity Records - " + entityNameArray[i] + "\n";
                                    // The query uses the trimmed line as the entity name, and the
                                    // trimmed line plus "id" as the column.
                                    collection = GetCollectionForEntity(_service, entityNameArray[i].TrimStart().TrimEnd(), new ColumnSet(entityNameArray[i].TrimStart().TrimEnd() + "id"));
                                    logFile = logFile + "Total Records of Entity " + entityNameArray[i] + " is " + collection.Entities.Count + "\n";
                                    retrieveMulti_Text = retrieveMulti_Text + entityNameArray[i] + " records count is " + collection.Entities.Count + "\n";

                                    this.richTextBox1.Text = retrieveMulti_Text + "\n";
                                }
                                catch (Exception ex)
                                {
                                    logFile = logFile + ex.Message + "\n";
                                    MessageBox.Show(ex.Message);
                                }
                            }
                        }
                        AddtoLogFile(logFile);

                        // Shown after the loop even when some entities failed, since their errors
                        // were caught per entity.
                        MessageBox.Show("Check Log File for result");
                    }
                }
                catch (Exception ex)
                {
                    logFile = logFile + ex.Message + "\n";
                    AddtoLogFile(logFile);
                }
            }
            else
            {
                MessageBox.Show("Enter Entity Schema Name line by line");
            }
        }
        /// <summary>
        /// Submits one bulk delete job for the named entity and blocks until it completes. The
        /// check below reads the form's list text, not entitySchemaName, so it passes whenever the
        /// list box has any text.
        /// </summary>
        private void DeleteAllRecords(IOrganizationService service, string entitySchemaName)
        {
            if (!String.IsNullOrEmpty(rtbEntitiesName.Text))
            {
                // The query sets only EntityName and has no criteria, so it matches every record
                // of that entity and the job deletes them all. No recipients are given and the
                // recurrence pattern is empty.
                var request = new BulkDeleteRequest
                {
                    JobName = "Bulk Delete - " + entitySchemaName + " - " + DateTime.Now,
                    ToRecipients = new Guid[0],
                    CCRecipients = new Guid[0],
                    RecurrencePattern = String.Empty,
                    QuerySet = new[]
                               {
                                   new QueryExpression
                                   {
                                       EntityName = entitySchemaName,
                                   }
                               },
                };

                // JobId is the id of the asynchronous operation, which the poll matches against
                // asyncoperationid.
                var response = (BulkDeleteResponse)service.Execute(request);
                var jobId = response.JobId;
                // The loop ends only when a completed row is found or a call throws.
                bool waiting = true;

                // Blocks the UI thread until a completed bulkdeleteoperation row for this job
                // appears; a job that completed without success throws.
                while (waiting)
                {
                    // Wait for a little bit, since it takes a few moments for the async job to get created
                    System.Threading.Thread.Sleep(3 * 1000);

                    var query = new QueryExpression
                    {
                        EntityName = "bulkdeleteoperation",
                    };
                    query.Criteria.AddCondition("asyncoperationid", ConditionOperator.Equal, jobId);
                    // A match needs statecode 3, completed; its statuscode then tells success (30)
                    // from failure (31) or cancellation (32).
                    query.Criteria.AddCondition("statecode", ConditionOperator.Equal, 3);
                    query.ColumnSet = new ColumnSet("statuscode");
                    var result = service.RetrieveMultiple(query);

                    // If we get a result the job is done
                    if (result.Entities.Count > 0)
                    {
                        waiting = false;
                        // For example, a statuscode of 31 throws here; btnBulkDelete_Click catches
                        // it, logs and shows the message, and moves on to the next entity.
                        if (result.Entities[0].GetAttributeValue<OptionSetValue>("statuscode").Value != 30)
                            throw new InvalidPluginExecutionException("The bulk delete job " + jobId + " did not succeed");
                    }
                }
            }
        }

        private void Form1_Load(object sender, EventArgs e)
        {

        }
    }
}
