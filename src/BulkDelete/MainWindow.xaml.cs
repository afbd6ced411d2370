using BulkDelete.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xrm.Client;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Client;
using Microsoft.Xrm.Sdk.Messages;
using Microsoft.Xrm.Sdk.Query;

namespace BulkDelete
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            txtConnectionTemplate.Text = BUSettings.Default.CSTemplate;
            txtConnectionTemplate.ToolTip = "example configurations: Online: Server=https://{0}.crm4.dynamics.com/;Username={1};Password={2} | On-Premises: Server=http://{0}/<orgname>/;Username={1};Password={1}";
            txtOrganizationName.Text = BUSettings.Default.Organization;
            txtUser.Text = BUSettings.Default.Username;
            txtPassword.Text = BUSettings.Default.Password;
            updateConnectionString();
        }
        private void txtEntityNames_TextChanged(object sender, TextChangedEventArgs e)
        {
            // This shows the raw line count, blank lines included, so it can be higher than the
            // number of entities actually processed.
            lblEntityCount.Content = txtEntityNames.LineCount;
        }

        private void txtUser_TextChanged(object sender, TextChangedEventArgs e)
        {
            updateConnectionString();
        }

        private void txtPassword_TextChanged(object sender, TextChangedEventArgs e)
        {
            updateConnectionString();
        }

        private void txtOrganization_TextChanged(object sender, TextChangedEventArgs e)
        {
            updateConnectionString();
        }

        private void txtCSTemplate_TextChanged(object sender, TextChangedEventArgs e)
        {
            updateConnectionString();
        }

        private void txtServerName_TextChanged(object sender, TextChangedEventArgs e)
        {
            updateConnectionString();
        }

        private void updateConnectionString()
        {
            var cs = txtConnectionTemplate.Text;
            // A blank server is rebuilt from the organization name, and the organization is then
            // cleared. Each assignment fires a TextChanged handler that calls back in here, but
            // the server is no longer blank then, so the recursion stops after one level.
            if (String.IsNullOrWhiteSpace(txtServerName.Text)){
                //Fix for Organizations hosted on CRM4 Cloud that uses the old Organization Name, not the CRM subdomain as the Server Name
                txtServerName.Text = txtOrganizationName.Text + ".crm4.dynamics.com";
                txtOrganizationName.Text = "";
            }
            if (String.IsNullOrWhiteSpace(txtOrganizationName.Text))
                cs = cs.Replace(@"/{1}/;Username", @"/{1};Username"); // Not Likeley to happen, however its considered
            // The template placeholders are {0} server, {1} organization, {2} user and {3}
            // password, in that order.
            txtConnectionString.Text = String.Format(cs, txtServerName.Text,txtOrganizationName.Text, txtUser.Text, txtPassword.Text);
        }

        /// <summary>
        /// Reset restores the organization and the credentials from saved settings, but leaves the
        /// template and the server as they are.
        /// </summary>
        private void btnResetConfiguration_Click(object sender, RoutedEventArgs e)
        {
            txtOrganizationName.Text = BUSettings.Default.Organization;
            txtUser.Text = BUSettings.Default.Username;
            txtPassword.Text = BUSettings.Default.Password;
            updateConnectionString();
        }

        private void btnSaveConfiguration_Click(object sender, RoutedEventArgs e)
        {
            BUSettings.Default.CSTemplate = txtConnectionTemplate.Text;
            BUSettings.Default.Organization = txtOrganizationName.Text;
            BUSettings.Default.Username = txtUser.Text;
            BUSettings.Default.Password = txtPassword.Text;
            BUSettings.Default.Save();
        }

        private void btnClearConfiguration_Click(object sender, RoutedEventArgs e)
        {
            txtOrganizationName.Text = txtUser.Text = txtPassword.Text = "";
            updateConnectionString();
        }

        /// <summary>
        /// The whole run happens synchronously on the UI thread, and the window repaints only
        /// through the Refresh calls in logAction.
        /// </summary>
        private void btnRun_Click(object sender, RoutedEventArgs e)
        {
            //Start New log
            txtlog.Text = "";
            //Get List of Entity Names to Process
            var entities = getEntityNames();
            logAction("Entities Identified: " + entities.Count);
            //Counters
            var entitiesCount = 0;
            var entityRecordsCount = 0;
            //Loop though each of the entities
            for (int i = 0; i < entities.Count; i++)
            {
                var entityName = entities[i];
                logAction("Processing (" + (i + 1) + "/" + entities.Count + "): " + entityName);
                //Connect to CRM, Retrieve & Delete all of the Entity records of the current entity.
                var entityRecords = deleteEntityRecordsFromCRM(entityName);
                //Counters
                if (entityRecords > 0)
                {
                    // An entity counts as emptied only if at least one record was deleted, so
                    // entities that were already empty or failed entirely are excluded.
                    entitiesCount++;
                    entityRecordsCount = entityRecordsCount + entityRecords;
                }
            }
            logAction("---> Bulk Delete Completed. Sucessfully deleted " + entitiesCount + " entities. And a Total of " + entityRecordsCount +" records");
        }
        private int deleteEntityRecordsFromCRM(string entityName)
        {
            //Connect to CRM
            var conn = CrmConnection.Parse(txtConnectionString.Text);
            // A fresh context is built for each entity, parsed from whatever connection string is
            // shown at that moment, and released once the entity is done.
            CrmOrganizationServiceContext crm = new CrmOrganizationServiceContext(conn);
            //Retrieve Entity Records
            QueryExpression query = new QueryExpression();
            query.EntityName = entityName;
            var deletedEntityRecords = 0;
            try
            {
                // Every page of the records is fetched, and then the records are deleted.
                var entitycollection = HelperClass.HelperClass.RetrieveAllPages(crm.RetrieveMultiple, query);
                logAction("-- "+ entitycollection.Entities.Count.ToString() + " records to process.");
                for (int i = 0; i < entitycollection.Entities.Count; i++)
                {
                    // Each delete has its own try, so one rejected record is logged and the loop
                    // moves on to the next.
                    try
                    {
                        //Delete record from CRM
                        var record = entitycollection.Entities[i];
                        crm.Delete(record.LogicalName, record.Id);
                        logAction("-- Record " + (i + 1) + " of " + entitycollection.Entities.Count.ToString() + " " + record.LogicalName + " " + record.Id.ToString());
                        deletedEntityRecords++;
                    }
                    catch (Exception e)
                    {
                        //Record has caught on a plugin thats preventing deletion
                        logAction("-- Failed. Details: " + e.Message);
                    }
                }
            }
            catch (Exception e)
            {
                // If retrieval fails, the entity is logged and 0 is returned, so it adds nothing
                // to the totals.
                logAction("-- Failed to get records of " + entityName + " . Details: " + e.Message);
            }
            crm.Dispose();
            return deletedEntityRecords;
        }
        private void logAction(string message)
        {
            // Each entry is appended with a local timestamp and ends with a newline, so the log
            // keeps every line of the current run.
            txtlog.Text = txtlog.Text + System.DateTime.Now.ToLocalTime() + " | " + message +System.Environment.NewLine;
            txtlog.Refresh();
        }
        private List<string> getEntityNames()
        {
            //Parse the Entity Names to the List
            var entityList = new List<string>();
            for (int i = 0; i < txtEntityNames.LineCount; i++)
            {
                // GetLineText keeps the line break, so a blank line is not empty until the newline
                // has been stripped. Other whitespace is kept in the name.
                var text = txtEntityNames.GetLineText(i);
                if (!String.IsNullOrEmpty(text))
                {
                    text = text.Replace(System.Environment.NewLine, "");
                    if (!String.IsNullOrEmpty(text))
                        entityList.Add(text);
                }
            }
            return entityList;
        }
    }
}
