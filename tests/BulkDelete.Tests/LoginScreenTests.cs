/*
 * Every test gets a new LoginScreen, created after the configuration reset and MonoWcfPatch.Apply,
 * shown in the constructor and disposed afterwards. Tests drive it by reading its private control
 * fields and invoking OnClick through reflection. A message box would block the click, so
 * AnswerMessageBoxes runs each action under a timer that accepts the boxes and records their text.
 * Tests that need the server wrap a StandIn of CrmServer.exe in using. Login fills the on-premises
 * fields, Connect also opens contoso, and Grid turns the status grid into name=value strings
 * compared with Counts. CrmData writes temporary server data, which the calling test deletes;
 * Form1Tests reuses these helpers.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace BulkDelete.Tests
{
    /// <summary>
    /// The CRM bulk delete window, driven through its own controls under Xvfb, against the
    /// stand-in CRM server, whose "contoso" organization holds 3 hosted controls, 2 UII actions,
    /// 4 action calls, 1 event and no toolbar. The SDK runs through the launcher's Mono WCF patch.
    /// </summary>
    public sealed class LoginScreenTests : IDisposable
    {
        /// <summary>
        /// These are the grid rows expected after Retrieve on the default contoso data, in grid
        /// order. DeleteEmptiesEveryEntity builds both its Deleted Successfully rows and its =0
        /// rows from the part before the equals sign.
        /// </summary>
        private static readonly string[] Counts = { "Hosted Control=3", "UII Action=2", "Action Call=4", "Event=1", "Toolbar=0" };
        private readonly LoginScreen screen;

        public LoginScreenTests()
        {
            // Relative paths resolve against the test assembly's folder. These include
            // EntitiesList.xml, which one test rewrites, and the trace file, whose location
            // CloseWritesTheTraceFile checks.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;

            // Once a test has used System.Web (the SDK does), Mono reads the settings through its web
            // configuration, which has none of the program's: each window gets the client one back.
            var configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            // The private static configSystem field is replaced with a new
            // ClientConfigurationSystem, created through its non-public constructor, before the
            // window reads any setting.
            configSystem.SetValue(null, Activator.CreateInstance(typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem"), true));
            MonoWcf.MonoWcfPatch.Apply();
            this.screen = new LoginScreen();
            this.screen.Show();
        }

        [Fact]
        public void OpensOnTheOnPremisesLoginAndOffice365ShowsTheRegions()
        {
            Assert.True(this.Control<Panel>("pnlOnPremisesLogin").Visible);
            Assert.False(this.Control<Panel>("pnlOnlineLogin").Visible);
            Assert.NotNull(this.Control<PictureBox>("pictureBox1").Image);

            this.Control<RadioButton>("rbtnOffice365").Checked = true;

            Assert.True(this.Control<Panel>("pnlOnlineLogin").Visible);
            Assert.False(this.Control<Panel>("pnlOnPremisesLogin").Visible);
            var regions = this.Control<ComboBox>("cmbOnlineRegion");
            // SelectedValue is the value member of the chosen region: crm for North America. The
            // Office 365 test sets crm4 the same way to choose a region.
            Assert.Equal(9, regions.Items.Count);
            Assert.Equal("North America", regions.Text);
            Assert.Equal("crm", regions.SelectedValue);
        }

        [Fact]
        public void LoginTellsWhatIsMissing()
        {
            // The first click, with nothing filled in, asks for the server. The second click has a
            // server and a user name but default credentials off and no password, so it asks for
            // all the credentials. The third, on Office 365 with empty online fields, asks for
            // user name and password. Each click raises exactly one box, so the list holds three
            // texts in that order.
            var messages = AnswerMessageBoxes(() => this.Click("btnLogin"));
            this.Control<TextBox>("txtServer").Text = "127.0.0.1";
            this.Control<CheckBox>("chkUseDefaultCredentials").Checked = false;
            this.Control<TextBox>("txtOnPremisesUserName").Text = "admin";
            messages.AddRange(AnswerMessageBoxes(() => this.Click("btnLogin")));
            this.Control<RadioButton>("rbtnOffice365").Checked = true;
            messages.AddRange(AnswerMessageBoxes(() => this.Click("btnLogin")));

            Assert.Equal(new[] { "Enter Server Name", "Please provide User Name/ Password/ Domain and try again", "Please Enter User Name and Password" }, messages);
            Assert.True(this.Control<Button>("btnLogin").Enabled);
            Assert.False(this.Control<Panel>("pnlOrgsList").Visible);
        }

        /// <summary>
        /// Runs once with default credentials and once with a domain, user name and password typed
        /// in; both must list the same two organizations.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void OnPremisesLoginListsTheOrganizations(bool defaultCredentials)
        {
            using (var server = new StandIn("CrmServer.exe"))
            {
                this.Login(server, defaultCredentials);

                Assert.True(this.Control<Panel>("pnlOrgsList").Visible);
                Assert.Equal(new[] { "contoso", "fabrikam" }, this.Control<ListBox>("lstBoxOrgList").Items.Cast<string>());
                // The discovery URL in the trace is built from the server and port that Login
                // typed, so it carries the StandIn's port.
                Assert.Contains("Framed DiscoveryURL :http://127.0.0.1:" + server.Port + "/XRMServices/2011/Discovery.svc", this.screen.traceLogText);
            }
        }

        [Fact]
        public void Office365LoginGoesToTheRegionsDiscoveryService()
        {
            // The online hosts can't be reached here: the calls go to a proxy on this machine that
            // only notes which host was asked for.
            var proxy = new TcpListener(IPAddress.Loopback, 0);
            proxy.Start();
            // The task accepts a single connection and returns its first line. An HTTPS request
            // through a proxy begins with a CONNECT line naming the host, so asked.Result reveals
            // the region's host. Reading Result blocks until that line arrives.
            var asked = proxy.AcceptSocketAsync().ContinueWith(accepted =>
            {
                using (var stream = new NetworkStream(accepted.Result, true))
                {
                    return new StreamReader(stream).ReadLine();
                }
            });
            var defaultProxy = WebRequest.DefaultWebProxy;
            // Port 0 lets the system choose a free port. The default proxy is pointed there and
            // restored in finally, even if an assert fails.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)proxy.LocalEndpoint).Port);
            try
            {
                this.Control<RadioButton>("rbtnOffice365").Checked = true;
                this.Control<ComboBox>("cmbOnlineRegion").SelectedValue = "crm4";
                this.Control<TextBox>("txtOnlineUserName").Text = "admin@contoso.onmicrosoft.com";
                this.Control<TextBox>("txtOnlinePassword").Text = "secret";

                var messages = AnswerMessageBoxes(() => this.Click("btnLogin"));

                Assert.Contains("Online CRM Disco URL: https://disco.crm4.dynamics.com/XRMServices/2011/Discovery.svc", this.screen.traceLogText);
                // The proxy never answers; disposing the NetworkStream closes the socket after the
                // first line. The login therefore ends in exactly one message box starting with
                // Error.
                Assert.StartsWith("Error ", messages.Single());
                Assert.Contains("disco.crm4.dynamics.com", asked.Result);
            }
            finally
            {
                WebRequest.DefaultWebProxy = defaultProxy;
                proxy.Stop();
            }
        }

        [Fact]
        public void PickingAnOrganizationConnectsToIt()
        {
            using (var server = new StandIn("CrmServer.exe"))
            {
                this.Connect(server);

                Assert.Equal("Server Name: 127.0.0.1, Organization Name: contoso", this.Control<Label>("lblOrgName").Text);
                Assert.True(this.Control<Panel>("pnlDeleteRetrieve").Visible);
                Assert.False(this.Control<Panel>("pnlOrgsList").Visible);
            }
        }

        [Fact]
        public void RetrieveShowsTheRecordCountOfEachEntity()
        {
            using (var server = new StandIn("CrmServer.exe"))
            {
                this.Connect(server);
                this.Click("btnRetrieve");

                Assert.Equal(Counts, this.Grid());
            }
        }

        [Fact]
        public void DeleteEmptiesEveryEntity()
        {
            using (var server = new StandIn("CrmServer.exe"))
            {
                this.Connect(server);
                // Delete asks for confirmation once and the timer answers OK; the grid then marks
                // each entity deleted. The second Retrieve checks that the server now counts zero
                // everywhere, so for example Hosted Control=3 becomes Hosted Control=0.
                var messages = AnswerMessageBoxes(() => this.Click("btnDelete"));

                Assert.Equal(new[] { "Are you sure want to delete ?" }, messages);
                Assert.Equal(Counts.Select(c => c.Split('=')[0] + "=Deleted Successfully"), this.Grid());
                this.Click("btnRetrieve");
                Assert.Equal(Counts.Select(c => c.Split('=')[0] + "=0"), this.Grid());
                Assert.True(this.Control<Button>("btnDelete").Enabled);
            }
        }

        [Fact]
        public void RetrieveAndDeleteShowEachEntityOnItsOwnRow()
        {
            // 5001 hosted controls take two pages, the list gets an entity that the server doesn't
            // have, and one UII action is managed, so the bulk delete job of its entity fails.
            var data = CrmData("msdyusd_agentscriptaction msdyusd_uiievent msdyusd_toolbarstrip", string.Concat(Enumerable.Repeat("<Record Entity=\"uii_hostedapplication\" />", 5001)) + "<Record Entity=\"uii_action\" /><Record Entity=\"uii_action\" ismanaged=\"true\" />");
            var entitiesList = File.ReadAllText("EntitiesList.xml");
            var list = XElement.Parse(entitiesList);
            // A Missing entry for new_missing is inserted after the first entity, so it lands
            // second in the grid, between Hosted Control and UII Action. The original text is
            // written back in finally.
            list.Elements().First().AddAfterSelf(new XElement("Entity", new XAttribute("DisplayName", "Missing"), new XAttribute("SchemaName", "new_missing")));
            list.Save("EntitiesList.xml");
            try
            {
                using (var server = new StandIn("CrmServer.exe", data))
                {
                    this.Connect(server);
                    this.Click("btnRetrieve");
                    // 5001 counts records from both pages. Action Call, Event and Toolbar have no
                    // records in this data, so they count 0, while Missing fails.
                    Assert.Equal(new[] { "Hosted Control=5001", "Missing=Retrieve Failed", "UII Action=2", "Action Call=0", "Event=0", "Toolbar=0" }, this.Grid());

                    AnswerMessageBoxes(() => this.Click("btnDelete"));
                    // Missing fails because the server lacks its entity, and UII Action fails
                    // because of its managed record. Entities with no records still report Deleted
                    // Successfully, and the Delete button is enabled again afterwards.
                    Assert.Equal(new[] { "Hosted Control=Deleted Successfully", "Missing=Delete Failed", "UII Action=Delete Failed", "Action Call=Deleted Successfully", "Event=Deleted Successfully", "Toolbar=Deleted Successfully" }, this.Grid());
                    Assert.True(this.Control<Button>("btnDelete").Enabled);
                }
            }
            finally
            {
                // Restoring the file in finally means later tests read the unchanged entity list
                // even when an assert here fails.
                File.WriteAllText("EntitiesList.xml", entitiesList);
                File.Delete(data);
            }
        }

        [Fact]
        public void DeleteCanBeClosedWhileItWaitsForTheJobs()
        {
            using (var server = new StandIn("CrmServer.exe"))
            using (var close = new Timer { Interval = 2000 })
            {
                this.Connect(server);
                var traceFile = Path.GetFullPath(this.screen.tracePath);
                // A Windows Forms timer ticks on this thread, so the tick can only run while the
                // delete click lets messages through as it waits for the jobs. Stopping first
                // keeps a second tick from clicking Close again.
                close.Tick += (sender, e) =>
                {
                    close.Stop();
                    this.Click("lblClose");
                };
                close.Start();

                // AnswerMessageBoxes accepts the confirmation box. The click returns only after
                // the window has been closed partway through the wait.
                AnswerMessageBoxes(() => this.Click("btnDelete"));
                close.Stop();
                // As in CloseWritesTheTraceFile, DoEvents clears what the close left queued, so
                // the window can be checked and later windows on this thread run.
                Application.DoEvents();

                Assert.True(this.screen.IsDisposed);
                Assert.Contains("Bulk Deletion Job Id", File.ReadAllText(traceFile));
                File.Delete(traceFile);
            }
        }

        [Fact]
        public void CloseWritesTheTraceFile()
        {
            using (var server = new StandIn("CrmServer.exe"))
            {
                this.Login(server, true);
                var traceFile = Path.GetFullPath(this.screen.tracePath);

                this.Click("lblClose");

                // Takes the quit message that Application.Exit posted off the queue, so that the
                // next window of this thread runs.
                Application.DoEvents();

                // The trace file lies in the working folder set by the constructor, and its name
                // starts with this fixed prefix; the rest of the name is left open.
                Assert.StartsWith(Path.Combine(Environment.CurrentDirectory, "Unified Service Desk Configuration Delete Tool Logs - "), traceFile);
                Assert.Contains("Bind On-premises Organizations list to lstBoxOrgList", File.ReadAllText(traceFile));
                Assert.True(this.screen.IsDisposed);
                File.Delete(traceFile);
            }
        }

        [Fact]
        public void DefaultCredentialsTogglesTheCredentialBoxes()
        {
            var domain = this.Control<TextBox>("txtOnPremisesDomain");
            Assert.False(domain.Enabled);

            // Unchecking enables the credential boxes and checking disables them again; the test
            // samples domain and password after unchecking, and user name after checking.
            this.Control<CheckBox>("chkUseDefaultCredentials").Checked = false;
            Assert.True(domain.Enabled && this.Control<TextBox>("txtOnPremisesPassword").Enabled);
            this.Control<CheckBox>("chkUseDefaultCredentials").Checked = true;
            Assert.False(this.Control<TextBox>("txtOnPremisesUserName").Enabled);
        }

        public void Dispose()
        {
            // xUnit builds a new instance, and so a new window, for every test. This disposes it
            // even when the test already closed it through lblClose.
            this.screen.Dispose();
        }

        /// <summary>
        /// Runs the action, answering OK to each message box that it shows, and returns their texts.
        /// </summary>
        internal static List<string> AnswerMessageBoxes(Action action)
        {
            var texts = new List<string>();
            // The timer ticks every 100 ms on this thread, so its ticks also run inside the modal
            // loop of any message box that the action opens.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    // Message boxes are picked out of the open forms by the type name
                    // MessageBoxForm, and their text is read from that form's private msgbox_text
                    // field. ToList copies the matches before any of them close.
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        // Setting DialogResult ends the box's modal loop and gives OK back to the
                        // code that showed it.
                        box.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
                // The timer is disposed as soon as action returns, so a box shown after that point
                // is not answered.
                action();
            }

            return texts;
        }

        private void Login(StandIn server, bool defaultCredentials)
        {
            this.Control<TextBox>("txtServer").Text = "127.0.0.1";
            this.Control<TextBox>("txtPort").Text = server.Port.ToString();
            if (!defaultCredentials)
            {
                this.Control<CheckBox>("chkUseDefaultCredentials").Checked = false;
                this.Control<TextBox>("txtOnPremisesDomain").Text = "CONTOSO";
                this.Control<TextBox>("txtOnPremisesUserName").Text = "admin";
                this.Control<TextBox>("txtOnPremisesPassword").Text = "secret";
            }

            // Login must not show any message box; any text raised makes the assert fail and shows
            // that text.
            Assert.Empty(AnswerMessageBoxes(() => this.Click("btnLogin")));
        }

        private void Connect(StandIn server)
        {
            this.Login(server, true);
            // contoso is selected by its string item, one of the two organizations, contoso and
            // fabrikam, that the login listed.
            this.Control<ListBox>("lstBoxOrgList").SelectedItem = "contoso";
            this.Click("btnOrgsLogin");
        }

        private IEnumerable<string> Grid()
        {
            // Each row becomes its first cell, an equals sign and its second cell, for example
            // Hosted Control=3. A null cell contributes an empty part.
            return this.Control<DataGridView>("dGVDeleteRetrieveStatus").Rows.Cast<DataGridViewRow>()
                .Select(row => row.Cells[0].Value + "=" + row.Cells[1].Value);
        }

        /// <summary>
        /// A data file for the stand-in CRM server: the entities named, and contoso with the records.
        /// </summary>
        internal static string CrmData(string entities, string records)
        {
            // Each call writes a new temporary file, which the caller deletes. Entity names are
            // split on single spaces, so three names give three Entity elements. The records are
            // inserted unescaped inside the contoso organization, so they must already be
            // well-formed XML.
            var path = Path.GetTempFileName();
            File.WriteAllText(path, "<Crm>" + string.Concat(entities.Split(' ').Select(e => "<Entity Name=\"" + e + "\" />")) + "<Organization UrlName=\"contoso\" FriendlyName=\"Contoso\">" + records + "</Organization></Crm>");
            return path;
        }

        internal static void Click(Form form, string control)
        {
            // OnClick is protected, so it is invoked through reflection. It raises the Click
            // handlers directly and returns only once they have finished, including any modal loop
            // they open.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Control<Control>(form, control), new object[] { EventArgs.Empty });
        }

        internal static T Control<T>(Form form, string name)
            where T : Control
        {
            // A wrong name makes GetField return null, so GetValue throws; a wrong T throws on the
            // cast.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private void Click(string control)
        {
            Click(this.screen, control);
        }

        private T Control<T>(string name)
            where T : Control
        {
            return Control<T>(this.screen, name);
        }
    }
}
