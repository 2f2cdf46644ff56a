using System;
using DataAccessLayer;

// How many terminals the licence allows.
public class DemoVersion
{
    // True while fewer terminals than the licence allows are in use, so one more may be added.
    public bool DVCheckTerminalCreation(string mode, int allowedTerminals)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_Terminal_Master WHERE IsDeleted = 0")) < allowedTerminals;
    }
}
