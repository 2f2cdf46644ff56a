using System;
using DataAccessLayer;

// How many terminals the licence allows.
public class DemoVersion
{
    // Whether one more active terminal stays within the licence's number of terminals.
    public bool RestoreCheckTerminalCreation(string mode, int noOfTerminals)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_Terminal WHERE IsDeleted = 0")) < noOfTerminals;
    }

    // True while fewer terminals than the licence allows are in use, so one more may be added.
    public bool DVCheckTerminalCreation(string mode, int allowedTerminals)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_Terminal WHERE IsDeleted = 0")) < allowedTerminals;
    }
}
