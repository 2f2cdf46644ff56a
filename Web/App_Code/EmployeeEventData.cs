using System;
using System.Data;
using DataAccessLayer;

// The employees (TA_Tbl_Employee_Master); students are employees too.
public class EmployeeEventData
{
    // The level given (a ? parameter) and every level under it, as the table `down` (Id).
    const string LevelAndLevelsUnder = "WITH RECURSIVE down AS (SELECT Id FROM TA_Tbl_Org_Levels WHERE Id = ?"
        + " UNION ALL SELECT l.Id FROM TA_Tbl_Org_Levels l JOIN down ON l.ParentID = down.Id)";

    // The employees (status Both: active or not) of a level and the levels under it whose name and
    // code start as given.
    public DataSet Search_EmployeeDetailsbyName(string name, string code, string userGroupName, string levelRights, string gradeLevel,
        string mode, string value7, int levelId, int employeeId, bool applnMode, int value11, int value12, int value13,
        string status, int empAutoId, int value16, int value17, int value18, int value19, int value20, int rowCount)
    {
        return DBHelper.GetDataSet(LevelAndLevelsUnder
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

    const string TimetableColumns = "SELECT t.TimeTableID, t.CourseLevelID, t.ScheduleName, l.LevelName AS CourseName, t.FromDateTime, t.ToDateTime,"
        + " t.LocationID, loc.locationName, t.TotalHours, t.SubjectName, t.FacultyID, e.Employee_FirstName AS FacultyName, t.Remarks"
        + " FROM TA_Tbl_Master_TimeTable t LEFT JOIN TA_Tbl_Org_Levels l ON l.Id = t.CourseLevelID"
        + " LEFT JOIN TA_Tbl_Location_Master loc ON loc.LocationId = t.LocationID LEFT JOIN TA_Tbl_Employee_Master e ON e.Employee_Id = t.FacultyID";

    // Mode "I" adds a timetable, "U" changes timetableId's, "D" deletes it, "Vw" reads it, and "S"
    // lists the timetables not deleted of levelId's branch, locationId and facultyId (0: any).
    public DataSet InsertUpdateStudentTimetableSheduleDetails(string mode, int timeTableId, int levelId, string scheduleName, int locationId,
        DateTime fromDateTime, DateTime toDateTime, string totalHours, string subjectName, int facultyId, string remarks, int employeeId)
    {
        switch (mode)
        {
            case "I":
                return DBHelper.GetDataSet("INSERT INTO TA_Tbl_Master_TimeTable (CourseLevelID, ScheduleName, LocationID, FromDateTime, ToDateTime,"
                    + " TotalHours, SubjectName, FacultyID, Remarks, CreatedBy) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
                    levelId, scheduleName, locationId, fromDateTime, toDateTime, totalHours, subjectName, facultyId, remarks, employeeId);
            case "U":
                return DBHelper.GetDataSet("UPDATE TA_Tbl_Master_TimeTable SET CourseLevelID = ?, ScheduleName = ?, LocationID = ?, FromDateTime = ?,"
                    + " ToDateTime = ?, TotalHours = ?, SubjectName = ?, FacultyID = ?, Remarks = ?, ModifiedBy = ? WHERE TimeTableID = ?",
                    levelId, scheduleName, locationId, fromDateTime, toDateTime, totalHours, subjectName, facultyId, remarks, employeeId, timeTableId);
            case "D":
                return DBHelper.GetDataSet("DELETE FROM TA_Tbl_Master_TimeTable WHERE TimeTableID = ?", timeTableId);
            case "Vw":
                return DBHelper.GetDataSet(TimetableColumns + " WHERE t.TimeTableID = ?", timeTableId);
            default:
                return DBHelper.GetDataSet(LevelAndLevelsUnder + " "
                    + TimetableColumns + " WHERE t.IsDeleted = 0 AND (? = 0 OR t.CourseLevelID IN (SELECT Id FROM down)) AND (? = 0 OR t.LocationID = ?)"
                    + " AND (? = 0 OR t.FacultyID = ?) ORDER BY t.FromDateTime, t.TimeTableID",
                    levelId, levelId, locationId, locationId, facultyId, facultyId);
        }
    }

    // The employees a timetable can name as its faculty.
    public DataSet select_Facultitesdetails()
    {
        return DBHelper.GetDataSet("SELECT Employee_Id, Employee_FirstName FROM TA_Tbl_Employee_Master WHERE IsActive = 1 ORDER BY Employee_FirstName");
    }
}
