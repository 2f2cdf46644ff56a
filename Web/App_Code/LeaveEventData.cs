// Leave data.
public class LeaveEventData
{
    // The values of a comma-separated list, empty ones left out.
    public string[] commaStringToArray(string csv)
    {
        return csv.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
    }
}
