public class LeaveEventData
{
}
