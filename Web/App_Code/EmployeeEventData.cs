using System;
using System.Data;
using DataAccessLayer;

// The employees (TA_Tbl_Employee_Master); students are employees too.
public class EmployeeEventData
{
    // The employees (status Both: active or not) of a level and the levels under it whose name and
    // code start as given.
    public DataSet Search_EmployeeDetailsbyName(string name, string code, string userGroupName, string levelRights, string gradeLevel,
        string mode, string value7, int levelId, int employeeId, bool applnMode, int value11, int value12, int value13,
        string status, int empAutoId, int value16, int value17, int value18, int value19, int value20, int rowCount)
    {
        return DBHelper.GetDataSet("WITH RECURSIVE down AS (SELECT Id FROM TA_Tbl_Org_Levels WHERE Id = ?"
            + " UNION ALL SELECT l.Id FROM TA_Tbl_Org_Levels l JOIN down ON l.ParentID = down.Id)"
            + " SELECT e.Employee_Id, e.Employee_Code_Id, e.Employee_FirstName, l.LevelName, e.IsActive FROM TA_Tbl_Employee_Master e"
            + " JOIN down ON down.Id = e.LevelId JOIN TA_Tbl_Org_Levels l ON l.Id = e.LevelId"
            + " WHERE COALESCE(e.Employee_FirstName, '') LIKE CONCAT(?, '%') AND e.Employee_Code_Id LIKE CONCAT(?, '%')"
            + " ORDER BY e.Employee_Code_Id", levelId, name, code);
    }

    // The number of employees of the level with the code.
    public int CheckDuplicateEmployeeCode(string empCode, int levelId, bool applnMode)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_Employee_Master WHERE Employee_Code_Id = ? AND LevelId = ?", empCode, levelId));
    }

    // The number of other employees with the code.
    public int CheckDuplicateEmployeeCodeupdate(string empCode, int empAutoId, bool applnMode)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_Employee_Master WHERE Employee_Code_Id = ? AND Employee_Id <> ?", empCode, empAutoId));
    }

    // The number of other employees with the e-mail address.
    public int CheckDuplicateEmailID(string tag, int empAutoId, string email)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_Employee_Master WHERE Employee_EmailID = ? AND Employee_Id <> ?", email, empAutoId));
    }
}
