/*
 * Replacement for the part of the Microsoft.Xrm.Client library that MainWindow uses, whose package
 * is not served here. CrmConnection reads a "Server=...;Username=...;Password=..." connection
 * string; CrmOrganizationServiceContext hands each call on to the real SDK's
 * OrganizationServiceProxy at the server's XRMServices/2011/Organization.svc.
 */
using System;
using System.Data.Common;

namespace Microsoft.Xrm.Client
{
    public class CrmConnection
    {
        public Uri ServiceUri { get; private set; }

        public string UserName { get; private set; }

        public string Password { get; private set; }

        public static CrmConnection Parse(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            var server = ((string)builder["Server"]).TrimEnd('/');
            return new CrmConnection
            {
                ServiceUri = new Uri(server + "/XRMServices/2011/Organization.svc"),
                UserName = builder.ContainsKey("Username") ? (string)builder["Username"] : null,
                Password = builder.ContainsKey("Password") ? (string)builder["Password"] : null,
            };
        }
    }
}
