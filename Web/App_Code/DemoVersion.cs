using System;
using DataAccessLayer;

public class DemoVersion
{
    // Whether one more active terminal stays within the licence's number of terminals.
    public bool RestoreCheckTerminalCreation(string mode, int noOfTerminals)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_Terminal WHERE IsDeleted = 0")) < noOfTerminals;
    }
}
