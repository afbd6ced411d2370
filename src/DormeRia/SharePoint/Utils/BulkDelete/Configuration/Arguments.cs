/*
 * Carries the parsed run settings: the site URL, list name, retry count, batch size, filter file
 * path and the loaded Filter. The constructor presets the retries and batch size of
 * Constants.DefaultValues.
 */
using DormeRia.SharePoint.Utils.BulkDelete.Helpers;
using System.Configuration;

namespace DormeRia.SharePoint.Utils.BulkDelete.Configuration
{
    internal class Arguments
    {
        public Arguments()
        {
            this.Retries = Constants.DefaultValues.Retries;

            this.BatchSize = Constants.DefaultValues.BatchSize;
        }

        public string WebUrl { get; set; }

        public string ListName { get; set; }

        public int Retries { get; set; }
        
        public int BatchSize { get; set; }

        public string FilterConfigFilePath { get; set; }

        public Filter Filter { get; set; }
    }
}
