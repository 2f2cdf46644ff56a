using System.Data;
using DataAccessLayer;

// Employee types (TA_Tbl_EmployeeType). Mode "I" adds a type to the category id given; mode "U"
// changes the type of the id given.
public class TypeEventData
{
    // The types of that name in the category: in mode "U", of the type's category, the type itself left out.
    public DataSet CheckDuplicate(string mode, string typeName, int id)
    {
        if (mode == "I")
            return DBHelper.GetDataSet("SELECT TypeID FROM TA_Tbl_EmployeeType WHERE TypeName = ? AND CatID = ?", typeName, id);
        return DBHelper.GetDataSet("SELECT t.TypeID FROM TA_Tbl_EmployeeType t JOIN TA_Tbl_EmployeeType self ON self.TypeID = ?"
            + " WHERE t.TypeName = ? AND t.CatID = self.CatID AND t.TypeID <> self.TypeID", id, typeName);
    }

    public void InsertUpdate(string mode, string typeName, string empAutoId, int id, bool isFlexible)
    {
        if (mode == "I")
            DBHelper.ExecuteScalar("INSERT INTO TA_Tbl_EmployeeType (TypeName, CatID, IsFlexible, CreatedBy) VALUES (?, ?, ?, ?)",
                typeName, id, isFlexible, empAutoId);
        else
            DBHelper.ExecuteScalar("UPDATE TA_Tbl_EmployeeType SET TypeName = ?, IsFlexible = ?, ModifiedBy = ? WHERE TypeID = ?",
                typeName, isFlexible, empAutoId, id);
    }

    public DataSet SelectType(int typeId)
    {
        return DBHelper.GetDataSet("SELECT TypeID, TypeName, CatID, IsFlexible FROM TA_Tbl_EmployeeType WHERE TypeID = ?", typeId);
    }
}
