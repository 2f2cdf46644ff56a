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

    // The same check before a terminal is added.
    public bool DVCheckTerminalCreation(string mode, int allowedTerminals)
    {
        return RestoreCheckTerminalCreation(mode, allowedTerminals);
    }
}
