using System;
using System.Collections.Generic;
using System.Net;
using System.ServiceModel.Description;
using Microsoft.Crm.Sdk.Messages;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Client;
using Microsoft.Xrm.Sdk.Discovery;
using Microsoft.Xrm.Sdk.Query;

namespace BulkDelete.HelperClass
{
    /// <summary>
    /// The CRM calls of LoginScreen: discovery of the organizations, the connection to one of
    /// them, the record lookups and the bulk delete jobs.
    /// </summary>
    public class HelperClass
    {
        /// <summary>
        /// Set only by ConnectToMSCRM; every later call of LoginScreen goes through it.
        /// </summary>
        public static IOrganizationService _service;

        /// <summary>
        /// Lists the organizations with the process's default Windows credentials.
        /// </summary>
        public static List<string> GetOrganizations(string url)
        {
            return GetOrganizations(url, WindowsCredentials(CredentialCache.DefaultNetworkCredentials));
        }

        public static List<string> GetOrganizations(string url, string username, string password, string domain)
        {
            return GetOrganizations(url, WindowsCredentials(new NetworkCredential(username, password, domain)));
        }

        /// <summary>
        /// Lists the organizations of an online deployment, signing in with user name and password.
        /// </summary>
        public static List<string> GetOrganizations(string url, string username, string password)
        {
            return GetOrganizations(url, UserNameCredentials(username, password));
        }

        public static void ConnectToMSCRM(string url)
        {
            ConnectToMSCRM(url, WindowsCredentials(CredentialCache.DefaultNetworkCredentials));
        }

        public static void ConnectToMSCRM(string url, string username, string password, string domain)
        {
            ConnectToMSCRM(url, WindowsCredentials(new NetworkCredential(username, password, domain)));
        }

        public static void ConnectToMSCRM(string url, string username, string password)
        {
            ConnectToMSCRM(url, UserNameCredentials(username, password));
        }

        public static EntityCollection GetCollectionForEntity(IOrganizationService service, string entityname, ColumnSet cols)
        {
            QueryExpression query = new QueryExpression
            {
                EntityName = entityname,
                ColumnSet = cols
            };

            return RetrieveAllPages(service.RetrieveMultiple, query);
        }

        /// <summary>
        /// Every record that the query matches: one call returns one page, so the following pages
        /// are fetched with the cookie of the page before.
        /// </summary>
        public static EntityCollection RetrieveAllPages(Func<QueryBase, EntityCollection> retrieveMultiple, QueryExpression query)
        {
            query.PageInfo = new PagingInfo { PageNumber = 1 };
            EntityCollection result = retrieveMultiple(query);
            EntityCollection page = result;
            while (page.MoreRecords)
            {
                query.PageInfo.PageNumber++;
                query.PageInfo.PagingCookie = page.PagingCookie;
                page = retrieveMultiple(query);
                result.Entities.AddRange(page.Entities);
            }

            return result;
        }

        /// <summary>
        /// Submits a bulk delete job over every record of the entity and returns the job's id.
        /// </summary>
        public static Guid GetBulkDeleteRequestJobId(IOrganizationService service, string displayName, string schemaName)
        {
            var request = new BulkDeleteRequest
            {
                JobName = "Bulk Delete - " + displayName + " - " + DateTime.Now,
                ToRecipients = new Guid[0],
                CCRecipients = new Guid[0],
                RecurrencePattern = string.Empty,
                QuerySet = new[]
                {
                    new QueryExpression
                    {
                        EntityName = schemaName,
                    }
                },
            };

            return ((BulkDeleteResponse)service.Execute(request)).JobId;
        }

        /// <summary>
        /// True once the bulkdeleteoperation of the job has completed (statecode 3) with statuscode
        /// 30, succeeded; a job that completed as failed (31) or canceled (32) throws.
        /// </summary>
        public static bool GetBulkDeleteRecordsStatus(IOrganizationService service, string jobId)
        {
            var query = new QueryExpression
            {
                EntityName = "bulkdeleteoperation",
                ColumnSet = new ColumnSet("statuscode"),
            };
            query.Criteria.AddCondition("asyncoperationid", ConditionOperator.Equal, new Guid(jobId));
            query.Criteria.AddCondition("statecode", ConditionOperator.Equal, 3);

            var completed = service.RetrieveMultiple(query).Entities;
            if (completed.Count > 0 && completed[0].GetAttributeValue<OptionSetValue>("statuscode").Value != 30)
            {
                throw new InvalidPluginExecutionException("The bulk delete job " + jobId + " did not succeed");
            }

            return completed.Count > 0;
        }

        /// <summary>
        /// Returns the URL names of the organizations, the part that goes into their service URL,
        /// or null when there is none.
        /// </summary>
        private static List<string> GetOrganizations(string url, ClientCredentials credentials)
        {
            using (var serviceProxy = new DiscoveryServiceProxy(new Uri(url), null, credentials, null))
            {
                serviceProxy.Authenticate();
                var request = new RetrieveOrganizationsRequest
                {
                    AccessType = EndpointAccessType.Default,
                    Release = OrganizationRelease.Current,
                };

                var response = (RetrieveOrganizationsResponse)serviceProxy.Execute(request);
                if (response.Details.Count == 0)
                {
                    return null;
                }

                var organizations = new List<string>();
                foreach (var orgDetail in response.Details)
                {
                    organizations.Add(orgDetail.UrlName);
                }

                return organizations;
            }
        }

        private static void ConnectToMSCRM(string url, ClientCredentials credentials)
        {
            var proxy = new OrganizationServiceProxy(new Uri(url), null, credentials, null);
            proxy.EnableProxyTypes();
            _service = proxy;
        }

        private static ClientCredentials WindowsCredentials(NetworkCredential credential)
        {
            var credentials = new ClientCredentials();
            credentials.Windows.ClientCredential = credential;
            return credentials;
        }

        private static ClientCredentials UserNameCredentials(string username, string password)
        {
            var credentials = new ClientCredentials();
            credentials.UserName.UserName = username;
            credentials.UserName.Password = password;
            return credentials;
        }
    }
}
