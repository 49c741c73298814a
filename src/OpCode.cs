/// <summary>
/// Integer operation codes; NetManager forwards only FIGHT messages to a handler.
/// </summary>
public class OpCode {

	public const int ACCOUNT = 0;

	public const int USER = 1;

	public const int MATCH = 2;

	public const int CHAT = 3;

	public const int FIGHT = 4;
}
