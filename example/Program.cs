// The start: does the engine's part for each scene in turn and prints what the player would see.
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Random.InitState(7);
		MenuScenes.Run();
		TeamScenes.Run();
		MatchStart.Run();
		MatchEnd.Run();
		LivePlay.Run();
	}
}
