/*
 * Exercises the team browser and the bowl hub scenes, checking labels, helmet and uniform colours,
 * and the materials swapped on the player models. It also checks the training shop and the matchup
 * text built from saved progress and scores. TeamScenes loads each scene; each team change is made
 * through Await with the fadeInNow event, and the team FSM records every such event. State is
 * passed entirely through PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TeamTests
{
	public TeamTests() { PlayerPrefs.DeleteAll(); Random.InitState(7); }

	static Material[] Mats(GameObject model) { return model.transform.Find("Player").GetComponent<SkinnedMeshRenderer>().sharedMaterials; }

	[Fact]
	public void TeamBrowserShowsTheTeamAndWrapsAround()
	{
		MenuScenes.LoadTitle();
		PlayerPrefs.SetInt("currentAIteam", 5);
		var t = TeamScenes.LoadTeamInfo();
		// setInitialTeam ignores the stored team 5: it shows team 0 and writes 0 back to
		// currentAIteam.
		TeamScenes.Await(t.fsm, "fadeInNow", t.assets.setInitialTeam);
		Assert.Equal("Harbor Gulls", t.assets.team_name_label.text);
		Assert.Equal(new Color(24 / 255f, 37 / 255f, 48 / 255f), t.assets.helmetGraphic.color);
		Assert.Equal(new Color(165 / 255f, 77 / 255f, 202 / 255f), Mats(t.assets.playerClose)[0].color);
		// Each of the ten skill bars fills to its skill divided by the cap of 12.
		Assert.Equal(new[] { 0f, 2 / 12f, 0f, 2 / 12f, 0f, 0f, 0f, 1 / 12f, 1 / 12f, 0f }, TeamScenes.Fills(t.assets));
		Assert.Equal(0, PlayerPrefs.GetInt("currentAIteam"));
		Assert.All(t.skillFsms, f => Assert.Equal(new[] { "animateSkill" }, f.Fsm.events));
		// previousTeam from team 0 wraps to the last team, 14. nextTeam from 14 wraps back to 0.
		TeamScenes.Await(t.fsm, "fadeInNow", t.assets.previousTeam);
		Assert.Equal("Lakeside Herons", t.assets.team_name_label.text);
		Assert.Equal(14, PlayerPrefs.GetInt("currentAIteam"));
		Assert.Equal(1f, t.assets.ai_rec_fill_amt);
		TeamScenes.Await(t.fsm, "fadeInNow", t.assets.nextTeam);
		Assert.Equal("Harbor Gulls", t.assets.team_name_label.text);
		Assert.Equal(0, PlayerPrefs.GetInt("currentAIteam"));
		Assert.Equal(new[] { "fadeInNow", "fadeInNow", "fadeInNow" }, t.fsm.Fsm.events);
	}

	[Fact]
	public void TeamMaterialsFollowGraphicsPrefAndKeepTheSkin()
	{
		MenuScenes.LoadTitle();
		var t = TeamScenes.LoadTeamInfo();
		// The skin colour is set on the models before loading, so the test can check that the team
		// colours leave it untouched.
		var skin = new Color(0.6f, 0.4f, 0.3f);
		Mats(t.assets.playerClose)[1].color = skin;
		Mats(t.assets.playerFar)[1].color = skin;
		TeamScenes.Await(t.fsm, "fadeInNow", t.assets.setInitialTeam);
		var pants = new Color(24 / 255f, 37 / 255f, 48 / 255f);
		// The near and far models share the jersey and skin materials but take different pants
		// materials, and both pants materials get the team's pants colour.
		Assert.Equal(new[] { "standard3", "standard4", "standard6" }, Mats(t.assets.playerClose).Select(m => m.name));
		Assert.Equal(new[] { "standard3", "standard4", "standard1" }, Mats(t.assets.playerFar).Select(m => m.name));
		Assert.Equal(pants, t.assets.standardShared[6].color);
		Assert.Equal(pants, t.assets.standardShared[1].color);
		Assert.Equal("standard1", t.assets.helmetClose.GetComponent<MeshRenderer>().sharedMaterial.name);
		PlayerPrefs.SetInt("graphicsPref", 0);
		// After graphicsPref changes to 0, reloadTeam moves both models to the mobile set. The
		// skin colour carries over to mobileShared[4].
		TeamScenes.Await(t.fsm, "fadeInNow", t.assets.reloadTeam);
		Assert.Equal(new[] { "mobile3", "mobile4", "mobile1" }, Mats(t.assets.playerClose).Select(m => m.name));
		Assert.Equal(skin, t.assets.mobileShared[4].color);
		Assert.Equal(pants, t.assets.mobileShared[1].color);
		Assert.Equal("mobile1", t.assets.helmetFar.GetComponent<MeshRenderer>().sharedMaterial.name);
		Assert.Equal(0, PlayerPrefs.GetInt("currentAIteam"));
	}

	[Fact]
	public void BowlHubSellsTrainingAndStartsIt()
	{
		MenuScenes.LoadTitle();
		PlayerPrefs.SetInt("inGameCash", 60);
		var h = TeamScenes.LoadBowlHub();
		TeamScenes.LoadInfo(h);
		// In a new bowl the hub welcomes the player and names the first of three opponents. With
		// 60 cash the 100-cost drill cannot be bought.
		Assert.Equal("Welcome to the Sunrise Bowl.\nYour First Matchup is against Harbor Gulls.\nUse game cash to train up your team.", h.info.bowlInfoLabel.text);
		Assert.Equal(new[] { "defaulters", "Harbor Gulls", "Granite Bears", "Prairie Hawks" }, new[] { h.info.user_name_label, h.info.aiTeam1_name_label, h.info.aiTeam2_name_label, h.info.aiTeam3_name_label }.Select(l => l.text));
		Assert.Equal(new Color(63 / 255f, 114 / 255f, 31 / 255f), h.info.aiTeam2_helm.color);
		Assert.Equal(new Color(0.18f, 0.19f, 0.235f), h.info.user_helm.color);
		Assert.Equal("Drill 1: beat the scout team\n\ncost 100\n\nneed more cash", h.info.trainingInfo.text);
		Assert.False(h.info.buyTrainButton.interactable);
		h.cash.amountToAdd = 40;
		// Adding 40 reaches exactly 100, so setupTraining turns the button on.
		h.cash.addCash();
		h.info.setupTraining();
		Assert.Equal("buy now", h.info.buyTrainLabel.text);
		Assert.True(h.info.buyTrainButton.interactable);
		h.info.trainingBuyPress();
		Assert.Equal("would you like to purchase Sunrise Bowl training for 100 game cash?", h.info.buyTrainQues.text);
		// Buying spends all 100, sets train_1_progress to 1 and relabels the button. Pressing it
		// again starts drill 1 against team 1.
		h.info.boughtTraining();
		Assert.Equal("0", h.cash.cashLabel.text);
		Assert.Equal(0, PlayerPrefs.GetInt("inGameCash"));
		Assert.Equal(1, PlayerPrefs.GetInt("train_1_progress"));
		Assert.Equal("go train", h.info.buyTrainLabel.text);
		Assert.Equal(new[] { "toggleMenu" }, h.info.trainMenuFsm.Fsm.events);
		h.info.trainingBuyPress();
		Assert.Equal(1, PlayerPrefs.GetInt("trainingIndex"));
		Assert.Equal(1, PlayerPrefs.GetInt("currentAIteam"));
		Assert.Equal(new[] { "doneLoading", "openBuyQuestion", "loadTraining" }, h.fsm.Fsm.events);
	}

	[Fact]
	public void LiveGameShowsWhoLeadsAndTheQuarter()
	{
		MenuScenes.LoadTitle();
		PlayerPrefs.SetInt("isNewBowl", 0);
		PlayerPrefs.SetInt("currentlyInGame", 12345);
		PlayerPrefs.SetString("playingAgainst", "Harbor Gulls");
		var h = TeamScenes.LoadBowlHub();
		// Each case is (team A score, team B score, quarter, expected text). The leader's name or
		// a tie is written first, and a stored quarter of 0 reads as the 1st.
		var cases = new[] { (7, 10, 0, "Harbor Gulls leads 10 to 7.\nWith 4 min left in the 1st quarter."), (14, 3, 4, "defaulters leads 14 to 3.\nWith 4 min left in the 4th quarter."), (7, 7, 2, "The score is tied 7 to 7.\nWith 4 min left in the 2nd quarter.") };
		PlayerPrefs.SetInt("minutesLeft", 4);
		foreach (var (a, b, q, text) in cases)
		{
			PlayerPrefs.SetInt("teamA_score", a);
			PlayerPrefs.SetInt("teamB_score", b);
			PlayerPrefs.SetInt("quarter", q);
			TeamScenes.LoadInfo(h);
			Assert.Equal("Current Matchup defaulters vs Harbor Gulls.\n" + text, h.info.bowlInfoLabel.text);
		}
	}

	[Fact]
	public void ProgressPicksTheNextOpponentAndMarksBeatenTeams()
	{
		MenuScenes.LoadTitle();
		PlayerPrefs.SetInt("isNewBowl", 0);
		// Progress 3 marks the first two opponents beaten and makes the third, team 2, the next
		// matchup. Progress 0 goes back to team 0 with no checkmarks.
		PlayerPrefs.SetInt("bowl_1_progress", 3);
		// Saved bowlInfoText leads the label, followed by a blank line and the next matchup.
		PlayerPrefs.SetString("bowlInfoText", "Nice win!\n");
		var h = TeamScenes.LoadBowlHub();
		TeamScenes.LoadInfo(h);
		Assert.Equal("Nice win!\n\nYour Next Matchup is against Prairie Hawks.", h.info.bowlInfoLabel.text);
		Assert.Equal(new[] { true, true, false }, new[] { h.info.team1_checkmark, h.info.team2_checkmark, h.info.team3_checkmark }.Select(c => c.activeSelf));
		Assert.Equal(new[] { "matchup3" }, h.info.userTeam_fsm.Fsm.events);
		Assert.Equal(new[] { "moveToPos2" }, h.info.aiTeam2_fsm.Fsm.events);
		Assert.Equal(2, PlayerPrefs.GetInt("currentAIteam"));
		PlayerPrefs.SetInt("bowl_1_progress", 0);
		h = TeamScenes.LoadBowlHub();
		TeamScenes.LoadInfo(h);
		Assert.EndsWith("against Harbor Gulls.", h.info.bowlInfoLabel.text);
		Assert.False(h.info.team1_checkmark.activeSelf);
		Assert.Equal(new[] { "matchup1" }, h.info.userTeam_fsm.Fsm.events);
		Assert.Equal(0, PlayerPrefs.GetInt("currentAIteam"));
	}

	[Fact]
	public void LastReleasedRainBowlWelcomesAndRepeatsCompletedTraining()
	{
		MenuScenes.LoadTitle();
		// The storm bowl adds a rain line to its welcome, and the saved text is appended at the
		// end.
		PlayerPrefs.SetInt("currentBowlIndex", 400);
		PlayerPrefs.SetInt("maxBowlEarned", 400);
		PlayerPrefs.SetString("bowlInfoText", "\nCheck back soon.");
		// A drill progress of 2 counts as completed, so the button offers a repeat and starts
		// drill 4 against team 4.
		PlayerPrefs.SetInt("train_4_progress", 2);
		var h = TeamScenes.LoadBowlHub();
		TeamScenes.LoadInfo(h);
		Assert.Equal("Welcome to the Stormy Bowl.\nDue to rain expect more turnovers and missed catches.\nYour First Matchup is against Canyon Eagles.\nCheck back soon.", h.info.bowlInfoLabel.text);
		Assert.Equal("Drill 4: beat the scout team\n\ncompleted", h.info.trainingInfo.text);
		Assert.Equal("repeat", h.info.buyTrainLabel.text);
		Assert.True(h.info.trainingCheckmark.activeSelf);
		h.info.trainingBuyPress();
		Assert.Equal(4, PlayerPrefs.GetInt("trainingIndex"));
		Assert.Equal(4, PlayerPrefs.GetInt("currentAIteam"));
		Assert.Equal("loadTraining", h.fsm.Fsm.events.Last());
	}
}
