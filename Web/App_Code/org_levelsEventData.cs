using System.Data;
using DataAccessLayer;

// Organisation levels (TA_Tbl_Org_Levels).
public class org_levelsEventData
{
    // Result: the number of levels under levelId; only a lowest level (the course year, Result 0)
    // takes timetables and students.
    public DataSet SelectForCustomerMinLevel(int levelId)
    {
        return DBHelper.GetDataSet("SELECT COUNT(*) AS Result FROM TA_Tbl_Org_Levels WHERE ParentID = ?", levelId);
    }
}
