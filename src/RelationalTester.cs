/// <summary>
/// Called once at start-up by GameManager. The game uses nothing else of it, so Init has nothing
/// to prepare.
/// </summary>
public class RelationalTester
{
	public static void Init()
	{
	}
}
