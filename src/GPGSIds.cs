/// <summary>
/// Holds one string constant, leaderboard, reachable statically without an instance.
/// </summary>
public static class GPGSIds
{
	public const string leaderboard = "LEADERBOARD_ID_PLACEHOLDER";
}
