using System.Data;
using DataAccessLayer;

// Terminals and locations.
public class TerminalEventData
{
    // Mode "S": every location (LocationId, locationName).
    public DataSet InsertLocationDetails(string mode, int locationId, string code, string name, string description, int locationTypeId, int empAutoId)
    {
        return DBHelper.GetDataSet("SELECT LocationId, LocationCode, locationName FROM TA_Tbl_Location_Master ORDER BY locationName");
    }
}
