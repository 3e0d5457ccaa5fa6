// Stand-in for the PathologicalGames (PoolManager) namespace: the code imports it but calls nothing from it.
namespace PathologicalGames
{
	/// <summary>Only here so that `using PathologicalGames;` resolves.</summary>
	public static class PathologicalGamesNamespace
	{
	}
}
