// Stand-in for the KeyValuePair class of the TFS client library (namespace
// Microsoft.TeamFoundation.TestManagement.Common), which no package registry here serves. It holds
// only what this program uses: the constructor CopyWiVM calls and the Key and Value the view shows.
namespace Microsoft.TeamFoundation.TestManagement.Common
{
    public class KeyValuePair
    {
        public KeyValuePair(string key, string value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; set; }

        public string Value { get; set; }
    }
}
