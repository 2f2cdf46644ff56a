using System;
using System.Data;
using DataAccessLayer;

// The transportation vehicles (TA_Tbl_Transportation_Vehicle).
public class cls_Master_Transportation
{
    // The number of mappings that use the vehicle: while any, it may not be deleted.
    public int CheckVehicleNoBYVehicleID(string vehicleId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_Transportation_Mapping WHERE VehicleId = ?", vehicleId));
    }

    // Mode TemporaryDelete marks the vehicle deleted, Restore unmarks it, PermanentDelete removes it.
    public void Delete_Vehicles(string mode, string vehicleId, int empAutoId)
    {
        if (mode == "PermanentDelete")
            DBHelper.ExecuteScalar("DELETE FROM TA_Tbl_Transportation_Vehicle WHERE VehicleId = ?", vehicleId);
        else
            DBHelper.ExecuteScalar("UPDATE TA_Tbl_Transportation_Vehicle SET Isdeleted = ?, ModifiedBy = ?, ModifiedDate = NOW() WHERE VehicleId = ?",
                mode == "TemporaryDelete", empAutoId, vehicleId);
    }

    // The number of other vehicles in use with the same number: while any, the vehicle may not be restored.
    public int CheckVehicleNO_Update(int vehicleId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_Transportation_Vehicle v JOIN TA_Tbl_Transportation_Vehicle o"
            + " ON o.VehicleNo = v.VehicleNo AND o.VehicleId <> v.VehicleId AND o.Isdeleted = 0 WHERE v.VehicleId = ?", vehicleId));
    }

    public DataSet SelectTransportationVehicleDetailsById(int vehicleId)
    {
        return DBHelper.GetDataSet("SELECT VehicleNo, VehicleDescription, Isdeleted FROM TA_Tbl_Transportation_Vehicle WHERE VehicleId = ?", vehicleId);
    }
}
