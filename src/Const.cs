public class Const
{
    /// <summary>
    /// The reply "code" of a successful request.
    /// </summary>
    public const string success = "1";
}
