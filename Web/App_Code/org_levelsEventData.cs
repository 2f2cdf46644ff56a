using System.Data;
using DataAccessLayer;

// Organisation levels (TA_Tbl_Org_Levels).
public class org_levelsEventData
{
    // Result 1 when the level lies above the third level (company, its children), where no
    // course year is chosen yet; 0 from the third level down.
    public DataSet SelectForCustomerMinLevel(int levelId)
    {
        return DBHelper.GetDataSet("WITH RECURSIVE up AS (SELECT Id, ParentID FROM TA_Tbl_Org_Levels WHERE Id = ?"
            + " UNION ALL SELECT l.Id, l.ParentID FROM TA_Tbl_Org_Levels l JOIN up ON l.Id = up.ParentID)"
            + " SELECT COUNT(*) < 3 AS Result FROM up", levelId);
    }
}
