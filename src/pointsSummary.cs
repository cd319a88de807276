using UnityEngine;

/// <summary>
/// The values that the end-of-game summary window shows, filled by playMenu.
/// </summary>
public class pointsSummary : MonoBehaviour
{
	public int finalPoints, totalTeamPts, overallPts, gameCash, newGameCash, pointsEarned;
} // end of pointsSummary
