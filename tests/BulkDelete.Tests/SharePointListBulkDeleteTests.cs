/*
 * Runs the bulk delete console as a separate process through StandIn.Run and checks the text it
 * prints, and calls the library's helpers directly for the finer rules: GetListItems,
 * DeleteListItems, CamlBuilder, CamlHelper, WebHelper, Filter and SharePointHelper. Tests that
 * touch a list start their own StandIn server process from its data file inside a using block, so
 * the process is killed when the test ends. Deletes change that server's data, and the assembly
 * turns off test parallelization. Each run's whole output is read before any assertion.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;
using DormeRia.SharePoint.Utils.BulkDelete.Configuration;
using DormeRia.SharePoint.Utils.BulkDelete.Helpers;
using DormeRia.SharePoint.Utils.BulkDelete.Helpers.Caml;
using DormeRia.SharePoint.Utils.BulkDelete.Helpers.Caml.Enumerations;
using Xunit;
using ListBulkDelete = DormeRia.SharePoint.Utils.BulkDelete.BulkDelete;

namespace BulkDelete.Tests
{
    /// <summary>
    /// The SharePoint list bulk delete console, run as a user runs it, against the stand-in list
    /// service, whose "Tasks" list holds 7 items, 4 of them with Status "Done".
    /// </summary>
    public class SharePointListBulkDeleteTests
    {
        /// <summary>
        /// Executable name that StandIn resolves against the test output folder and runs under
        /// mono.
        /// </summary>
        private const string Console = "DormeRia.SharePoint.Utils.BulkDelete.exe";

        /// <summary>
        /// An empty argument, -help, or a lone -web with no value all lead to the usage text. The
        /// usage line is matched exactly, so any change to its wording, spelling included, breaks
        /// this test.
        /// </summary>
        [Theory]
        [InlineData("")]
        [InlineData("-help")]
        [InlineData("-web")]
        public void PrintsTheUsageWithoutArgumentsOrWithOne(string args)
        {
            // With "" the joined argument string is empty, so the console gets no arguments at
            // all.
            var output = StandIn.Run(Console, args);

            Assert.StartsWith("Usage: BulkDelete <comands> [ <options> ]", output);
            Assert.Contains("-retries <Number of retries>", output);
        }

        [Fact]
        public void DeletesEveryItemInBatches()
        {
            using (var service = new StandIn("SharePointLists.exe"))
            {
                // Seven items with a batch size of 3 give batches of 3, 3 and 1. Splitting on the
                // batch message yields three pieces, so Length - 1 counts its two occurrences.
                var output = StandIn.Run(Console, "-web", service.Url + "/sites/demo", "-list", "Tasks", "-batchsize", "3");

                Assert.Equal(2, output.Split(new[] { "Deleting batch of 3 items." }, StringSplitOptions.None).Length - 1);
                Assert.Contains("Deleting batch of 1 items.", output);
                Assert.Contains("Deleted a total of '7' items from list: 'Tasks'", output);
                // Once the list is emptied, GetListItems returns null rather than an empty table,
                // even with no view fields, query or options given.
                Assert.Null(ListBulkDelete.GetListItems(service.Url, "Tasks", null, null, null, 100));
            }
        }

        [Fact]
        public void DeletesOnlyTheItemsThatTheFilterMatches()
        {
            using (var service = new StandIn("SharePointLists.exe"))
            {
                // DoneFilter.xml is a relative path and resolves in the test folder, which StandIn
                // sets as the working directory. Only the bare service URL is passed here, without
                // a site path.
                var output = StandIn.Run(Console, "-web", service.Url, "-list", "Tasks", "-filter", "DoneFilter.xml");

                Assert.Contains("Deleted a total of '4' items", output);
                // Returned columns carry the ows_ prefix, so Status is read as ows_Status. With
                // the 4 Done items gone, 3 Open ones are left.
                var left = ListBulkDelete.GetListItems(service.Url, "Tasks", "<FieldRef Name='ID' /><FieldRef Name='Status' />", null, null, 100);
                Assert.Equal(3, left.Rows.Count);
                Assert.All(left.Select(), row => Assert.Equal("Open", row["ows_Status"]));
            }
        }

        [Fact]
        public void ReportsAMissingFilterFile()
        {
            // No server is started here. The missing filter must stop the run before any batch
            // work, which the absent "Batch size" line confirms.
            var output = StandIn.Run(Console, "-web", "http://127.0.0.1:1", "-list", "Tasks", "-filter", "missing.xml");

            Assert.Contains("The configuration file 'missing.xml' must exist", output);
            Assert.DoesNotContain("Batch size", output);
        }

        [Fact]
        public void RejectsMissingAndUnknownArguments()
        {
            // A missing -list names that argument and then prints usage. An unknown argument
            // instead comes out as an error that names Main.
            var missingList = StandIn.Run(Console, "-web", "http://127.0.0.1:1", "-batchsize", "5");
            var unknown = StandIn.Run(Console, "-web", "http://127.0.0.1:1", "-list", "Tasks", "-bogus", "1");

            Assert.Contains("Must set argument '-list'", missingList);
            Assert.Contains("Usage: BulkDelete", missingList);
            Assert.Contains("Error - ", unknown);
            Assert.Contains("Main", unknown);
            Assert.Contains("Invalid argument: '-bogus'", unknown);
        }

        [Fact]
        public void RetriesAFailingServiceCall()
        {
            using (var service = new StandIn("SharePointLists.exe"))
            {
                // Every attempt on a list the service lacks fails. With -retries 2 the console
                // makes exactly two tries, numbered n/2, and never prints a total.
                var output = StandIn.Run(Console, "-web", service.Url, "-list", "NoSuchList", "-retries", "2");

                Assert.Contains("Error cleaning list: 'NoSuchList', Try number: 1/2", output);
                Assert.Contains("Error cleaning list: 'NoSuchList', Try number: 2/2", output);
                Assert.DoesNotContain("Try number: 3/2", output);
                Assert.DoesNotContain("Deleted a total", output);
            }
        }

        [Fact]
        public void CamlBuilderWritesTheDeleteBatchAndTheQueryNodes()
        {
            // Field nodes are added for method 2 before method 1, yet each ends up under the
            // Method with the matching ID. AddFieldNode therefore finds its method by ID, not by
            // the order the methods were added.
            var batch = new CamlBuilder(CamlTypeEnum.UpdateListItems);
            batch.UpdateBatchNode("OnError", "Return");
            batch.AddMethodNode(1, CamlCommandTypeEnum.Delete);
            batch.AddMethodNode(2, CamlCommandTypeEnum.Delete);
            batch.AddFieldNode(2, "ID", "7");
            batch.AddFieldNode(1, "ID", "5");
            // A GetListItems builder starts with empty Query, ViewFields and QueryOptions nodes.
            var query = new CamlBuilder(CamlTypeEnum.GetListItems);

            Assert.Equal(
                "<Batch OnError=\"Return\"><Method ID=\"1\" Cmd=\"Delete\"><Field Name=\"ID\">5</Field></Method><Method ID=\"2\" Cmd=\"Delete\"><Field Name=\"ID\">7</Field></Method></Batch>",
                batch.BatchNode.OuterXml);
            Assert.Equal("<Query /><ViewFields /><QueryOptions />", query.QueryNode.OuterXml + query.ViewFieldsNode.OuterXml + query.QueryOptionsNode.OuterXml);
        }

        [Fact]
        public void CamlDatesAreIso8601InEveryCulture()
        {
            // The thread's culture is saved here and restored in the finally block, even if an
            // assertion fails, so the change cannot leak into later tests on this thread.
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // A Buddhist calendar year, and a time separator other than ':'.
                foreach (var name in new[] { "th-TH", "fi-FI" })
                {
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(name);
                    // The result must keep the Gregorian year 2026 and ':' separators in every
                    // culture, and it ends in Z even though the DateTime has no Kind set.
                    Assert.Equal("2026-12-18T13:05:07Z", CamlHelper.CreateISO8601DateTimeFromSystemDateTime(new DateTime(2026, 12, 18, 13, 5, 7)));
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Theory]
        [InlineData("http://a/", "/b", "http://a/b")]
        [InlineData("http://a", "b", "http://a/b")]
        [InlineData("http://a/", "b", "http://a/b")]
        public void UrlCombinePutsOneSlashAtTheSeam(string baseUrl, string nodes, string expected)
        {
            Assert.Equal(expected, WebHelper.UrlCombine(baseUrl, nodes));
            Assert.Throws<ArgumentOutOfRangeException>(() => WebHelper.UrlCombine(string.Empty, nodes));
        }

        [Fact]
        public void FilterFileGivesItsThreeFragments()
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, "<Filter><ViewFields><FieldRef Name=\"ID\" /></ViewFields><QueryOptions><RowLimit>5</RowLimit></QueryOptions></Filter>");

            // The file is deleted right after loading, so the final LoadFromFile on the same path
            // exercises the missing-file case.
            var filter = Filter.LoadFromFile(path);
            File.Delete(path);

            Assert.Equal("<FieldRef Name=\"ID\" />", filter.ViewFieldsAsString);
            // With no Query element the fragment is an empty string, not null. The other two
            // fragments are the inner XML of their elements.
            Assert.Equal(string.Empty, filter.QueryAsString);
            Assert.Equal("<RowLimit>5</RowLimit>", filter.QueryOptionsAsString);
            Assert.Throws<ConfigurationErrorsException>(() => Filter.LoadFromFile(path));
        }

        [Fact]
        public void ErrorResultOfTheBatchIsRaised()
        {
            using (var service = new StandIn("SharePointLists.exe"))
            {
                // Asking to delete an item ID the list does not hold makes the batch response
                // carry an error. UpdateList raises that as an ApplicationException containing the
                // error code.
                var batch = new CamlBuilder(CamlTypeEnum.UpdateListItems);
                batch.AddMethodNode(1, CamlCommandTypeEnum.Delete);
                batch.AddFieldNode(1, "ID", "99");

                var error = Assert.Throws<ApplicationException>(() => SharePointHelper.UpdateList(service.Url, "Tasks", batch.BatchNode));
                Assert.Contains("0x81020016", error.Message);
            }
        }

        [Fact]
        public void DeleteNeedsTheEncodedAbsUrlOfEachItem()
        {
            using (var service = new StandIn("SharePointLists.exe"))
            {
                // Only ID is requested, with a row limit of 2, so the rows lack ows_EncodedAbsUrl,
                // which DeleteListItems needs for each item.
                var items = ListBulkDelete.GetListItems(service.Url, "Tasks", "<FieldRef Name='ID' />", null, null, 2);

                var error = Assert.Throws<ApplicationException>(() => ListBulkDelete.DeleteListItems(items, service.Url, "Tasks"));
                Assert.Equal("Column 'ows_EncodedAbsUrl' must exist in the result.", error.Message);
            }
        }
    }
}
