using System;
using DataAccessLayer;

// Titles (designations, TA_Tbl_Title_Master): a title an employee holds is in use.
public class cls_Master_Title
{
    public int CountTitle(int titleId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_Employee_Master WHERE Title_Id = ?", titleId));
    }

    public void DeleteTitles(string titleId, int empAutoId)
    {
        DBHelper.ExecuteScalar("UPDATE TA_Tbl_Title_Master SET IsDeleted = 1, ModifiedBy = ? WHERE TitleId = ?", empAutoId, titleId);
    }

    // The titles not deleted that have this deleted title's name: one of them blocks its restore.
    public int CheckTitleName_Update(int titleId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_Title_Master t JOIN TA_Tbl_Title_Master d"
            + " ON d.TitleId = ? AND t.TitleName = d.TitleName AND t.TitleId <> d.TitleId WHERE t.IsDeleted = 0", titleId));
    }

    public void RestoreTitles(string titleId, int empAutoId)
    {
        DBHelper.ExecuteScalar("UPDATE TA_Tbl_Title_Master SET IsDeleted = 0, ModifiedBy = ? WHERE TitleId = ?", empAutoId, titleId);
    }

    public void PermanentDeleteTitles(string titleId, int empAutoId)
    {
        DBHelper.ExecuteScalar("DELETE FROM TA_Tbl_Title_Master WHERE TitleId = ?", titleId);
    }
}
