/// <summary>
/// Declares an empty class; an instance carries no fields or behaviour.
/// </summary>
public class Licensing
{
}
