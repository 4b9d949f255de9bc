/*
 * Appends plain-text entries to a file named Logges.txt inside the folder passed on first use.
 * GetLoger creates one shared instance on its first call and returns that same instance
 * afterwards, ignoring the path on later calls. The constructor writes a timestamped run marker.
 * WriteToLog writes a header line for the entry kind and then the message, one file line per
 * newline, opening and closing the file for each line.
 */
using System;
using System.IO;
using TFS_Admin_Tools_Front.Enums;

namespace TFS_Admin_Tools_Front.Helperss
{
    public class Logger
    {
        #region Singleton

        /// <summary>
        /// The shared instance; GetLoger sets it once and returns it on every call.
        /// </summary>
        private static Logger _logger;
        #endregion

        #region Properties
        private string FilePath { get; set; }

        #endregion

        #region constructor

        private Logger(string path)
        {
            // The folder path is joined with a backslash, so a path that already ends in one gives
            // a doubled separator.
            FilePath = path + @"\Logges.txt";
            CreateIfNotExcists();
        }

        private void CreateIfNotExcists()
        {
            // File.AppendText creates the file when it does not exist, so this first write also
            // creates the log for a new run.
            Write(string.Format("{0} New Run : ", DateTime.Now));
        }
        #endregion

        #region log massagess

        public void WriteToLog(string message, LogStates state)
        {
            switch (state)
            {
                case LogStates.CmdError:
                    Write("Error in Cmd");
                    break;
                case LogStates.CmdRespon:
                    Write("Cmd Respond");
                    break;
                case LogStates.ServerError:
                    Write("Error Conect to TFS");
                    break;
                case LogStates.InnerMassege:
                    Write("App Inner Message");
                    break;
                case LogStates.ConfigFileError:
                    Write("Files Configuration Error");
                    break;
            }

            // For example "a\nb" is written as the two lines "a" and "b", and an empty message
            // still writes one empty line. A null message throws here, after the header has
            // already been written.
            var rows = message.Split('\n');
            foreach (string row in rows)
            {
                Write(row);
            }
        }


        #endregion

        private void Write(string message)
        {
            // The writer is disposed after each line, so every line is flushed to disk before the
            // next call.
            using (StreamWriter writer = File.AppendText(FilePath))
            {
                writer.WriteLine(message);
            }
        }

        /// <summary>
        /// The path only matters on the first call; later calls return the existing logger even
        /// when given a different folder.
        /// </summary>
        public static Logger GetLoger(string path)
        {
            if(_logger == null)
            {
                _logger = new Logger(path);
            }
            return _logger;
        }
    }
}
