/// <summary>
/// A class with no members: creating one stores and does nothing.
/// </summary>
public class ResetPwd
{
}
