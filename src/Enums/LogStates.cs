/*
 * Lists the kinds of log entry, and Logger writes a fixed header line for each one.
 */
namespace TFS_Admin_Tools_Front.Enums
{
    public enum LogStates
    {
        ServerError,
        CmdError,
        CmdRespon,
        InnerMassege,
        ConfigFileError
    }
}
