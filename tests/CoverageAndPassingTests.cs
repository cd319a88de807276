using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Coverage and passing in live play: a safety in zone takes a deep receiver, a pass leads a running receiver, and the AI quarterback drops back less near the goal he attacks.</summary>
public class CoverageAndPassingTests
{
	public CoverageAndPassingTests() { PlayerPrefs.DeleteAll(); }

	[Fact]
	public void UserSafetyInZoneTakesTheDeepestOpponent()
	{
		var g = LivePlay.Ball(false, 0f);
		g.playManager.runToPassFactor = 0f;
		LivePlay.Next(g, 200);
		LivePlay.Snap(g);
		var safety = g.controlsA[0];
		Assert.True(safety.isSafety && safety.zone && !safety.isJoystickControl);
		Assert.Null(safety.targetPlayer);
		// An AI receiver runs deep into the safety's zone, past the line toward the user's goal.
		var zone = safety.waypoints[2].position;
		g.playersB[2].transform.position = zone;
		LivePlay.Until(() => safety.targetPlayer != null, 60);
		Assert.Same(g.playersB[2], safety.targetPlayer);
	}

	[Fact]
	public void PassLeadsAReceiverRunningAlongZ()
	{
		var g = LivePlay.Ball(true, 0f);
		var pm = g.playManager;
		LivePlay.Next(g, 100);
		LivePlay.Snap(g);
		var qb = g.controlsA[0];
		// The most accurate passer: the random miss is at most 0.05 of the throw's length.
		qb.passAccuracySkill = 1000;
		qb.skillsIntToFloat();
		foreach (var p in g.playersB) p.transform.position = new Vector3(-20f, 0f, 30f);
		var receiver = g.playersA[pm.intendedReceivers[0]];
		receiver.transform.position = qb.transform.position + new Vector3(0f, 0f, 1f);
		float speed = 10f;
		receiver.GetComponent<CharacterController>().velocity = new Vector3(0f, 0f, speed);
		LivePlay.Throw(g);
		// A throw this short flies the shortest time, 0.3 s; he is led by his speed over it, and
		// by 0.06 s more of it for the lead's near part.
		float lead = pm.ballLandPos.z - receiver.transform.position.z - speed * 0.3f;
		float miss = 0.05f * Vector3.Distance(qb.transform.position, pm.ballLandPos) + 0.05f;
		Assert.InRange(lead, 0.06f * speed - miss, 0.06f * speed + miss);
	}

	[Fact]
	public void AiQuarterbackDropsShorterNearTheGoalItAttacks()
	{
		float Backstop(bool nearTheGoalItAttacks)
		{
			var g = LivePlay.NewMatch(5);
			float ez = g.playManager.endZoneZ;
			// Two units from a goal line; the AI attacks the one at -z.
			LivePlay.Spot(g, false, nearTheGoalItAttacks ? -ez + 2f : ez - 2f);
			var qb = g.controlsB[0];
			qb.passiqSkill = 1000;
			qb.skillsIntToFloat();
			LivePlay.Next(g, 200);
			return (float)typeof(playerControl).GetField("backstop", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(qb);
		}
		// The best reader drops 7.5 to 8.5 behind the line; two units from the goal it attacks, 0.6 of that.
		Assert.InRange(Backstop(true), 0.6f * 7.5f, 0.6f * 8.5f);
		Assert.InRange(Backstop(false), 7.5f, 8.5f);
	}
}
