using System;
using System.Data;
using DataAccessLayer;

// Religions (TA_Tbl_Religion).
public class ReligionMaster
{
    // The religion; a deleted one only for the SuperAdmin group.
    public DataSet SelectReligionDetailsById(int id, string userGroupName)
    {
        return DBHelper.GetDataSet("SELECT Religion_Id, Name, Description FROM TA_Tbl_Religion WHERE Religion_Id = ? AND (IsDeleted = 0 OR ? = 'SuperAdmin')",
            id, userGroupName);
    }

    // "-1" when another religion has the name; otherwise the religion is updated and its id returned.
    public string UpdateReligionDetails(string name, string description, int id)
    {
        if (Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_Religion WHERE Name = ? AND Religion_Id <> ?", name, id)) > 0)
            return "-1";
        DBHelper.ExecuteScalar("UPDATE TA_Tbl_Religion SET Name = ?, Description = ? WHERE Religion_Id = ?", name, description, id);
        return Convert.ToString(id);
    }
}
