/*
 * Replacement for Microsoft.Xrm.Client's service context (see CrmConnection.cs): only the calls
 * MainWindow makes, each handed on to the real SDK's OrganizationServiceProxy, which Dispose
 * releases.
 */
using System;
using System.ServiceModel.Description;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Client;
using Microsoft.Xrm.Sdk.Query;

namespace Microsoft.Xrm.Client
{
    /// <summary>
    /// Hands RetrieveMultiple and Delete straight to an OrganizationServiceProxy built from the
    /// connection's URI, user name and password, and disposes that proxy when disposed.
    /// </summary>
    public class CrmOrganizationServiceContext : OrganizationServiceContext
    {
        private readonly IOrganizationService service;

        public CrmOrganizationServiceContext(CrmConnection connection)
            : this(Connect(connection))
        {
        }

        private CrmOrganizationServiceContext(IOrganizationService service)
            : base(service)
        {
            this.service = service;
        }

        public EntityCollection RetrieveMultiple(QueryBase query)
        {
            return this.service.RetrieveMultiple(query);
        }

        public void Delete(string entityName, Guid id)
        {
            this.service.Delete(entityName, id);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ((IDisposable)this.service).Dispose();
            }

            base.Dispose(disposing);
        }

        private static IOrganizationService Connect(CrmConnection connection)
        {
            var credentials = new ClientCredentials();
            credentials.UserName.UserName = connection.UserName;
            credentials.UserName.Password = connection.Password;
            var proxy = new OrganizationServiceProxy(connection.ServiceUri, null, credentials, null);
            proxy.EnableProxyTypes();
            return proxy;
        }
    }
}
