/*
 * Each test gets a new Form1, shown after MonoWcfPatch.Apply, and drives it through its private
 * controls with the reflection helpers of LoginScreenTests. Connect fills the organization URL,
 * user and password boxes, clicks Connect and returns the texts of the message boxes it raised.
 * Each test runs a StandIn of CrmServer.exe for its own duration, and the window is disposed after
 * every test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BulkDelete.Tests
{
    /// <summary>
    /// Form1, the window of another version that nothing starts, driven through its own controls
    /// under Xvfb against the stand-in CRM server.
    /// </summary>
    public sealed class Form1Tests : IDisposable
    {
        private readonly Form1 form;

        public Form1Tests()
        {
            // Apply only acts on its first call, so calling it from every constructor is harmless
            // and ensures it has run before the form makes any SDK call.
            MonoWcf.MonoWcfPatch.Apply();
            this.form = new Form1();
            this.form.Show();
        }

        [Fact]
        public void ConnectsAndAFailedReconnectKeepsTheControlsLocked()
        {
            using (var server = new StandIn("CrmServer.exe"))
            {
                // An empty list means the first connect to contoso raised no message box at all.
                Assert.Empty(this.Connect(server.Url + "/contoso"));
                Assert.True(this.Control<Button>("btnRetrieveCount").Enabled);

                // btnReset is clicked between the two connects. After the failed one, the asserts
                // expect Retrieve Count to stay locked and Connect to be usable again.
                this.Click("btnReset");
                var messages = this.Connect(server.Url + "/nosuch");

                Assert.StartsWith("Error while connecting to CRM", messages.Single());
                Assert.False(this.Control<Button>("btnRetrieveCount").Enabled);
                Assert.True(this.Control<Button>("btnConnect").Enabled);
            }
        }

        [Fact]
        public void CountGoesPastAFailingEntityAndDeleteReportsAFailedJob()
        {
            // 5001 hosted controls take two pages; the one UII action is managed, so the bulk delete
            // job fails.
            var data = LoginScreenTests.CrmData("uii_action", string.Concat(Enumerable.Repeat("<Record Entity=\"uii_hostedapplication\" />", 5001)) + "<Record Entity=\"uii_action\" ismanaged=\"true\" />");
            using (var server = new StandIn("CrmServer.exe", data))
            {
                this.Connect(server.Url + "/contoso");
                // Entities are given one per line, and new_missing comes first. The count must
                // therefore get past that entity's failure to reach uii_hostedapplication, whose
                // total appears in richTextBox1.
                this.Control<RichTextBox>("rtbEntitiesName").Text = "new_missing\nuii_hostedapplication";
                var counted = LoginScreenTests.AnswerMessageBoxes(() => this.Click("btnRetrieveCount"));
                this.Control<RichTextBox>("rtbEntitiesName").Text = "uii_action";
                var deleted = LoginScreenTests.AnswerMessageBoxes(() => this.Click("btnBulkDelete"));

                // counted holds every message box in the order shown: the first names the missing
                // entity and the last points to the log file.
                Assert.Contains("'new_missing' was not found", counted.First());
                Assert.Equal("Check Log File for result", counted.Last());
                Assert.Contains("uii_hostedapplication records count is 5001", this.Control<RichTextBox>("richTextBox1").Text);
                Assert.Contains("did not succeed", deleted.Single());
            }

            // The temporary data file is removed only after the using block has disposed the
            // server.
            File.Delete(data);
        }

        public void Dispose()
        {
            this.form.Dispose();
        }

        /// <summary>
        /// Appends the Organization.svc path to the given organization URL. An empty result means
        /// the connection succeeded without any message box.
        /// </summary>
        private List<string> Connect(string organizationUrl)
        {
            this.Control<TextBox>("txtOrgURL").Text = organizationUrl + "/XRMServices/2011/Organization.svc";
            this.Control<TextBox>("txtUserId").Text = "admin";
            this.Control<TextBox>("txtPassword").Text = "secret";
            return LoginScreenTests.AnswerMessageBoxes(() => this.Click("btnConnect"));
        }

        private void Click(string control)
        {
            LoginScreenTests.Click(this.form, control);
        }

        /// <summary>
        /// Reads the form's private field of that name, so the name must match the field in Form1,
        /// not the control's text.
        /// </summary>
        private T Control<T>(string name)
            where T : Control
        {
            return LoginScreenTests.Control<T>(this.form, name);
        }
    }
}
