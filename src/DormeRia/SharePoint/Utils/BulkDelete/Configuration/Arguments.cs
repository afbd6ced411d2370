/*
 * Carries the parsed run settings: the site URL, list name, retry count, batch size, filter file
 * path and the loaded Filter. The constructor presets 3 retries and batches of 100, the same
 * numbers as Constants.DefaultValues.
 */
using DormeRia.SharePoint.Utils.BulkDelete.Helpers;
using System.Configuration;

namespace DormeRia.SharePoint.Utils.BulkDelete.Configuration
{
    internal class Arguments
    {
        public Arguments()
        {
            this.Retries = 3;

            this.BatchSize = 100;
        }

        public string WebUrl { get; set; }

        public string ListName { get; set; }

        public int Retries { get; set; }
        
        public int BatchSize { get; set; }

        public string FilterConfigFilePath { get; set; }

        public Filter Filter { get; set; }
    }
}
