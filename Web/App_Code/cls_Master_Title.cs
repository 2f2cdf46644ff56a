using System;
using DataAccessLayer;

// The timetable view's record (TA_Tbl_Master_TimeTable): a timetable that has started is in use,
// as the list locks it; a deleted one can be restored.
public class cls_Master_Title
{
    public int CountTitle(int titleId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_Master_TimeTable WHERE TimeTableID = ? AND FromDateTime < NOW()", titleId));
    }

    public void DeleteTitles(string titleId, int empAutoId)
    {
        DBHelper.ExecuteScalar("UPDATE TA_Tbl_Master_TimeTable SET IsDeleted = 1, ModifiedBy = ? WHERE TimeTableID = ?", empAutoId, titleId);
    }

    // The timetables not deleted with this deleted timetable's name and course: one of them blocks its restore.
    public int CheckTitleName_Update(int titleId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_Master_TimeTable t JOIN TA_Tbl_Master_TimeTable d"
            + " ON d.TimeTableID = ? AND t.ScheduleName = d.ScheduleName AND t.CourseLevelID = d.CourseLevelID"
            + " AND t.TimeTableID <> d.TimeTableID WHERE t.IsDeleted = 0", titleId));
    }

    public void RestoreTitles(string titleId, int empAutoId)
    {
        DBHelper.ExecuteScalar("UPDATE TA_Tbl_Master_TimeTable SET IsDeleted = 0, ModifiedBy = ? WHERE TimeTableID = ?", empAutoId, titleId);
    }

    public void PermanentDeleteTitles(string titleId, int empAutoId)
    {
        DBHelper.ExecuteScalar("DELETE FROM TA_Tbl_Master_TimeTable WHERE TimeTableID = ?", titleId);
    }
}
