using System.Data;
using DataAccessLayer;

// The organisation levels (TA_Tbl_Org_Levels).
public class cls_master_levels
{
    // The levels directly under a level; under 0, the top levels.
    public DataSet getLevel(int level)
    {
        return DBHelper.GetDataSet("SELECT Id, ParentID, LevelName FROM TA_Tbl_Org_Levels WHERE ParentID = ? ORDER BY Id", level);
    }
}
