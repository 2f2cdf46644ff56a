using System;
using System.Data;
using DataAccessLayer;

// The generic masters: countries (TA_Tbl_Country) and grades (TA_Tbl_Grade).
public class GenericEventdata
{
    // The country; a deleted one only for the SuperAdmin group.
    public DataSet Getcountry(int id, string userGroupName)
    {
        return DBHelper.GetDataSet("SELECT Country_Id, Country FROM TA_Tbl_Country WHERE Country_Id = ? AND (IsDeleted = 0 OR ? = 'SuperAdmin')",
            id, userGroupName);
    }

    // The number of other countries of that name; mode "M" (modify) leaves the country itself out.
    public int CheckCountryInsertUpdate(string mode, int id, string countryName)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_Country WHERE Country = ? AND (? <> 'M' OR Country_Id <> ?)",
            countryName, mode, id));
    }

    public void Updatecountry(int id, string countryName, int empAutoId)
    {
        DBHelper.ExecuteScalar("UPDATE TA_Tbl_Country SET Country = ?, ModifiedBy = ? WHERE Country_Id = ?", countryName, empAutoId, id);
    }

    // The id of the grade of that name; 0 when there is none.
    public int CheckGradeName_Insert(string gradeName)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COALESCE(MAX(Grade_Id), 0) FROM TA_Tbl_Grade WHERE GradeName = ?", gradeName));
    }

    public void InsertGrade(string gradeName, int level, int empAutoId)
    {
        DBHelper.ExecuteScalar("INSERT INTO TA_Tbl_Grade (GradeName, GradeLevel, CreatedBy) VALUES (?, ?, ?)", gradeName, level, empAutoId);
    }
}
