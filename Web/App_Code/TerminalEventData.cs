using System;
using System.Data;
using DataAccessLayer;

// Terminals (TA_Tbl_Terminal_Master) and locations (TA_Tbl_Location_Master).
public class TerminalEventData
{
    public DataSet SelectLocationTypeMaster()
    {
        return DBHelper.GetDataSet("SELECT LocationTypeId, LocationTypeName FROM TA_Tbl_LocationType_Master ORDER BY LocationTypeName");
    }

    // The number of locations with this code (0: free).
    public int Check_duplicateLocationAdd(string locationCode)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_Location_Master WHERE LocationCode = ?", locationCode));
    }

    // The number of other locations with this code or name (0: free).
    public int Check_duplicateLocationUpdate(int locationId, string locationCode, string locationName)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_Location_Master WHERE LocationId <> ? AND (LocationCode = ? OR locationName = ?)",
            locationId, locationCode, locationName));
    }

    // Mode I: adds a location; U: updates it; Vw: the location; S: all locations.
    public DataSet InsertLocationDetails(string mode, int locationId, string locationCode, string locationName, string description, int locationTypeId, int employeeId)
    {
        switch (mode)
        {
            case "I":
                return DBHelper.GetDataSet("INSERT INTO TA_Tbl_Location_Master (LocationCode, locationName, Location_Description, LocationTypeId, CreatedBy) VALUES (?, ?, ?, ?, ?)",
                    locationCode, locationName, description, locationTypeId, employeeId);
            case "U":
                return DBHelper.GetDataSet("UPDATE TA_Tbl_Location_Master SET LocationCode = ?, locationName = ?, Location_Description = ?, LocationTypeId = ?, ModifiedBy = ? WHERE LocationId = ?",
                    locationCode, locationName, description, locationTypeId, employeeId, locationId);
            case "Vw":
                return DBHelper.GetDataSet("SELECT LocationId, LocationCode, locationName, Location_Description, LocationTypeId FROM TA_Tbl_Location_Master WHERE LocationId = ?", locationId);
            default:
                return DBHelper.GetDataSet("SELECT LocationId, LocationCode, locationName FROM TA_Tbl_Location_Master ORDER BY locationName");
        }
    }

    // The terminals an entrance may take: not deleted, and in no other entrance.
    public DataSet SelectTerminalDetailsForEntrance(string mode, int entranceId)
    {
        return DBHelper.GetDataSet("SELECT Terminal_Id, Terminal_ReaderID FROM TA_Tbl_Terminal_Master WHERE IsDeleted = 0"
            + " AND Terminal_Id NOT IN (SELECT Terminal_Id FROM TA_Tbl_Entrance_Terminals WHERE EntranceId <> ?) ORDER BY Terminal_ReaderID", entranceId);
    }
}
