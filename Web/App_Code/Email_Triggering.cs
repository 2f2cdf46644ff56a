/// <summary>
/// Declares a class with no members, so instances hold no state.
/// </summary>
public class Email_Triggering
{
}
