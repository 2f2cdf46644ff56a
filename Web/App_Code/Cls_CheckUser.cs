using System.Data;
using DataAccessLayer;

// A user group's rights on a module, from Menu_OperationRights.
public class Cls_CheckUser
{
    // The group's rights row (viewPrv, addPrv, modifyPrv, deletePrv); with a privilege column
    // named, only if the group has that privilege. No row: no access.
    public DataSet checkRights(int moduleId, int userGroupId, string privilege)
    {
        string sql = "SELECT viewPrv, addPrv, modifyPrv, deletePrv FROM Menu_OperationRights WHERE Module_Id = ? AND Group_Id = ?";
        switch (privilege.Trim())
        {
            case "viewPrv": case "addPrv": case "modifyPrv": case "deletePrv":
                sql += " AND " + privilege.Trim() + " = 1";
                break;
        }
        return DBHelper.GetDataSet(sql, moduleId, userGroupId);
    }
}
