using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;
using TFS_Admin_Tools_Front.Enums;

namespace TFS_Admin_Tools_Front.Helperss
{
    /// <summary>
    /// Reads the lists the TFS REST API answers with; a failed read is written to the log as a
    /// server error and thrown on.
    /// </summary>
    public static class TfsRest
    {
        /// <summary>
        /// Returns the given property of each entry in the answer's "value" list.
        /// </summary>
        public static List<string> GetList(string address, string property = "name")
        {
            try
            {
                using (var client = new WebClient { UseDefaultCredentials = true, Encoding = Encoding.UTF8 })
                {
                    var answer = JObject.Parse(client.DownloadString(address + "?api-version=4.1"));
                    return answer["value"].Select(item => (string)item[property]).ToList();
                }
            }
            catch (Exception ex)
            {
                Logger.GetLoger(AppDomain.CurrentDomain.BaseDirectory).WriteToLog(address + "\n" + ex.Message, LogStates.ServerError);
                throw;
            }
        }

        /// <summary>
        /// The address of a project's work item types, below which each type has its fields.
        /// </summary>
        public static string WorkItemTypes(string collectionUrl, string project)
        {
            return string.Format("{0}/{1}/_apis/wit/workitemtypes", collectionUrl, Uri.EscapeDataString(project));
        }
    }
}
