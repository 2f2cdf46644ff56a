using System;
using System.Data;
using DataAccessLayer;

// The organisation levels (TA_Tbl_Org_Levels) and the students' moves between them.
public class org_levelsEventData
{
    // The levels directly under a level (column id).
    public DataSet selectChildLevel(int levelId)
    {
        return new cls_master_levels().getLevel(levelId);
    }

    // Result 1 when the level lies above the third level (company, its children), where no
    // course year is chosen yet; 0 from the third level down.
    public DataSet SelectForCustomerMinLevel(int levelId)
    {
        return DBHelper.GetDataSet("WITH RECURSIVE up AS (SELECT Id, ParentID FROM TA_Tbl_Org_Levels WHERE Id = ?"
            + " UNION ALL SELECT l.Id, l.ParentID FROM TA_Tbl_Org_Levels l JOIN up ON l.Id = up.ParentID)"
            + " SELECT COUNT(*) < 3 AS Result FROM up", levelId);
    }

    // Mode I logs a student's transfer from the current to the next year level and/or inactivation.
    public void InsertStudentTransferLog(string mode, int employeeId, int currentYearLevelId, int nextYearLevelId, int inactiveFlag,
        string inactiveDate, string transferDate, int createdBy, int typeOfUpdate)
    {
        if (mode == "I")
            DBHelper.ExecuteScalar("INSERT INTO TA_Tbl_StudentTransferLog (Employee_Id, CurrentYearLevelId, NextYearLevelId, InActiveFlag,"
                + " InActiveEffectiveDate, TransferEffectiveDate, CreatedBy, TypeOfUpdate) VALUES (?, ?, ?, ?, ?, ?, ?, ?)",
                employeeId, currentYearLevelId, nextYearLevelId, inactiveFlag, inactiveDate, transferDate, createdBy, typeOfUpdate);
    }
}
