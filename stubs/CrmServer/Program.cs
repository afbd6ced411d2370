/*
 * Stand-in for a Dynamics CRM deployment, so that the real SDK client classes can be run against
 * it on this machine. It answers at http://127.0.0.1:PORT/ the discovery service
 * (.../XRMServices/2011/Discovery.svc: the organizations of its data file) and each organization's
 * service (/{organization}/XRMServices/2011/Organization.svc), both as SOAP 1.1 with the SDK's own
 * data contracts, and their metadata (a WS-Transfer Get on ?wsdl). Records live in memory, seeded
 * from CrmData.xml beside it unless another file is named.
 * Usage: CrmServer.exe PORT [DATA FILE]
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Discovery;

namespace CrmServer
{
    internal static class Program
    {
        private static readonly SdkResolver Resolver = new SdkResolver();
        private static Store store;

        private static void Main(string[] args)
        {
            store = new Store(XElement.Load(args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CrmData.xml")));
            var listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", args[0]));
            listener.Start();
            Console.WriteLine("CRM stand-in listening on http://127.0.0.1:{0}/", args[0]);
            while (true)
            {
                var context = listener.GetContext();
                try
                {
                    Answer(context);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error: " + ex);
                    context.Response.StatusCode = 500;
                    context.Response.Close();
                }
            }
        }

        private static void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            var path = request.Url.AbsolutePath;
            Type contract;
            string organization = null;
            if (path.EndsWith("/XRMServices/2011/Discovery.svc", StringComparison.OrdinalIgnoreCase))
            {
                contract = typeof(IDiscoveryService);
            }
            else if (path.EndsWith("/XRMServices/2011/Organization.svc", StringComparison.OrdinalIgnoreCase))
            {
                contract = typeof(IOrganizationService);
                organization = path.Split('/')[1];
            }
            else
            {
                contract = null;
            }

            // Only POST is answered, so a browser GET of Organization.svc?wsdl gets a 404 here,
            // unlike CRM, which serves its WSDL on GET.
            if (contract == null || request.HttpMethod != "POST" || (organization != null && store.Service(organization) == null))
            {
                Console.WriteLine("Not found: {0} {1}", request.HttpMethod, request.Url);
                context.Response.StatusCode = 404;
                context.Response.Close();
                return;
            }

            if (request.Url.Query.IndexOf("wsdl", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                Console.WriteLine("Metadata: {0}", path);
                var version = MessageVersion.Soap12WSAddressing10;
                var get = Read(request, version);
                var endpoint = new ServiceEndpoint(ContractDescription.GetContract(contract), new BasicHttpBinding(), new EndpointAddress(request.Url.GetLeftPart(UriPartial.Path)));
                var exporter = new WsdlExporter();
                exporter.ExportEndpoint(endpoint);
                var reply = Message.CreateMessage(version, "http://schemas.xmlsoap.org/ws/2004/09/transfer/GetResponse", new Body(w => exporter.GetGeneratedMetadata().WriteTo(w)));
                reply.Headers.RelatesTo = get.Headers.MessageId;
                Write(context, reply, version, 200);
                return;
            }

            // No security header or credential is checked, so any user name and password get in
            // here, unlike CRM, which authenticates every caller.
            var message = Read(request, MessageVersion.Soap11);
            var action = request.Headers["SOAPAction"].Trim('"');
            var operation = contract.GetMethod(action.Substring(action.LastIndexOf('/') + 1));
            var ns = ((ServiceContractAttribute)contract.GetCustomAttributes(typeof(ServiceContractAttribute), false)[0]).Namespace;
            object[] arguments;
            using (var reader = message.GetReaderAtBodyContents())
            {
                reader.ReadStartElement(operation.Name, ns);
                arguments = operation.GetParameters().Select(p => Serializer(p.ParameterType, p.Name, ns).ReadObject(reader)).ToArray();
            }

            Console.WriteLine("{0} {1}", organization ?? "discovery", operation.Name);
            try
            {
                var result = organization == null
                    ? store.Discover((DiscoveryRequest)arguments[0])
                    : operation.Invoke(store.Service(organization), arguments);
                var body = new Body(w =>
                {
                    w.WriteStartElement(operation.Name + "Response", ns);
                    if (operation.ReturnType != typeof(void))
                    {
                        Serializer(operation.ReturnType, operation.Name + "Result", ns).WriteObject(w, result);
                    }

                    w.WriteEndElement();
                });
                Write(context, Message.CreateMessage(MessageVersion.Soap11, action + "Response", body), MessageVersion.Soap11, 200);
            }
            catch (Exception ex)
            {
                var error = ex is TargetInvocationException ? ex.InnerException : ex;
                Console.WriteLine("Fault: " + error.Message);
                // Every fault carries this one ErrorCode, whatever the error, unlike CRM, which
                // reports a code for each kind of error.
                var detail = new OrganizationServiceFault { Message = error.Message, ErrorCode = -2147220969 };
                var fault = MessageFault.CreateFault(FaultCode.CreateSenderFaultCode(null), new FaultReason(error.Message), detail, Serializer(typeof(OrganizationServiceFault), "OrganizationServiceFault", "http://schemas.microsoft.com/xrm/2011/Contracts"));
                Write(context, Message.CreateMessage(MessageVersion.Soap11, fault, action + "OrganizationServiceFaultFault"), MessageVersion.Soap11, 500);
            }
        }

        private static DataContractSerializer Serializer(Type type, string name, string ns)
        {
            return new DataContractSerializer(type, name, ns, null, int.MaxValue, false, false, null, Resolver);
        }

        private static Message Read(HttpListenerRequest request, MessageVersion version)
        {
            return Encoder(version).ReadMessage(request.InputStream, int.MaxValue, request.ContentType);
        }

        private static void Write(HttpListenerContext context, Message message, MessageVersion version, int status)
        {
            var encoder = Encoder(version);
            context.Response.StatusCode = status;
            context.Response.ContentType = encoder.ContentType;
            using (var buffer = new MemoryStream())
            {
                encoder.WriteMessage(message, buffer);

                // With its length given, the client can tell where the answer ends and free the
                // connection once it has read it.
                context.Response.ContentLength64 = buffer.Length;
                context.Response.OutputStream.Write(buffer.GetBuffer(), 0, (int)buffer.Length);
            }

            context.Response.Close();
        }

        private static MessageEncoder Encoder(MessageVersion version)
        {
            return new TextMessageEncodingBindingElement(version, System.Text.Encoding.UTF8).CreateMessageEncoderFactory().Encoder;
        }

        private class Body : BodyWriter
        {
            private readonly Action<XmlDictionaryWriter> write;

            public Body(Action<XmlDictionaryWriter> write)
                : base(true)
            {
                this.write = write;
            }

            protected override void OnWriteBodyContents(XmlDictionaryWriter writer)
            {
                this.write(writer);
            }
        }
    }
}
