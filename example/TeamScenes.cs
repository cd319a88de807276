// The team scenes, built as their Inspector held them: the team browser (team-info scene) and the bowl
// hub with its training purchase, which leads into the training mode.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class TeamScenes
{
	/// <summary>
	/// This order must match skillFsms' indices and the order of Fills, because ShowTeam pairs the
	/// two with Zip.
	/// </summary>
	public static readonly string[] skillNames = { "rec", "passAcc", "passPow", "passIQ", "passDef", "defLine", "offLine", "tackle", "rush", "kick" };

	public class TeamInfo
	{
		public assetManager assets;
		public PlayMakerFSM fsm;
		public PlayMakerFSM[] skillFsms;
	}

	/// <summary>The team-info scene: the asset manager with the name label, helmet image, the close and far models and the ten skill bars.</summary>
	public static TeamInfo LoadTeamInfo()
	{
		Engine.Reset();
		Engine.BeginScene();
		var t = new TeamInfo();
		var obj = Kit.Obj("assetManager", null, "assetManager");
		t.fsm = Kit.Fsm(obj);
		var a = t.assets = obj.AddComponent<assetManager>();
		a.isTeamInfoScene = true;
		a.team_name_label = Kit.Label("teamName", obj.transform);
		a.helmetGraphic = Kit.Add<Image>("helmetGraphic", obj.transform);
		a.playerClose = MenuScenes.AddTeamModel("playerClose", Color.white, Color.white, out a.helmetClose);
		a.playerFar = MenuScenes.AddTeamModel("playerFar", Color.white, Color.white, out a.helmetFar);
		a.standardShared = MenuScenes.SharedMaterials("standard", 7);
		a.mobileShared = MenuScenes.SharedMaterials("mobile", 5);
		// ToArray runs the Select at once, so all ten child objects exist before EndScene.
		t.skillFsms = skillNames.Select(n => Kit.Fsm(Kit.Obj(n + "Skill", obj.transform))).ToArray();
		a.ai_rec_skl_fsm = t.skillFsms[0]; a.ai_passAcc_skl_fsm = t.skillFsms[1]; a.ai_passPow_skl_fsm = t.skillFsms[2];
		a.ai_pass_iq_skl_fsm = t.skillFsms[3]; a.ai_passDef_skl_fsm = t.skillFsms[4]; a.ai_defLine_skl_fsm = t.skillFsms[5];
		a.ai_offLine_skl_fsm = t.skillFsms[6]; a.ai_tackle_skl_fsm = t.skillFsms[7]; a.ai_rush_skl_fsm = t.skillFsms[8];
		a.ai_kick_skl_fsm = t.skillFsms[9];
		Engine.EndScene();
		Engine.Frame();
		return t;
	}

	/// <summary>The skill fills in the bars' order.</summary>
	public static float[] Fills(assetManager a)
	{
		return new[] { a.ai_rec_fill_amt, a.ai_passAcc_fill_amt, a.ai_passPow_fill_amt, a.ai_pass_iq_fill_amt, a.ai_passDef_fill_amt, a.ai_defLine_fill_amt, a.ai_offLine_fill_amt, a.ai_tackle_fill_amt, a.ai_rush_fill_amt, a.ai_kick_fill_amt };
	}

	public class Hub
	{
		public bowlInfo info;
		public PlayMakerFSM fsm;
		public cashControl cash;
	}

	/// <summary>The bowl hub: bowlInfo with the bowl catalogue, the asset manager and the cash counter beside it.</summary>
	public static Hub LoadBowlHub()
	{
		Engine.Reset();
		Engine.BeginScene();
		var h = new Hub();
		MenuScenes.AddBowlData();
		Kit.Add<assetManager>("assetManager", null, "assetManager");
		var cashObj = Kit.Obj("cash", null, "cash");
		Kit.Fsm(cashObj);
		h.cash = cashObj.AddComponent<cashControl>();
		h.cash.cashLabel = Kit.Label("cashLabel", cashObj.transform);
		var obj = Kit.Obj("bowlInfo");
		h.fsm = Kit.Fsm(obj);
		var b = h.info = obj.AddComponent<bowlInfo>();
		var p = obj.transform;
		b.bowlInfoLabel = Kit.Label("info", p);
		b.user_helm = Kit.Add<Image>("userHelm", p);
		b.user_name_label = Kit.Label("userName", p);
		b.aiTeam1_helm = Kit.Add<Image>("ai1Helm", p);
		b.aiTeam1_name_label = Kit.Label("ai1Name", p);
		b.aiTeam2_helm = Kit.Add<Image>("ai2Helm", p);
		b.aiTeam2_name_label = Kit.Label("ai2Name", p);
		b.aiTeam3_helm = Kit.Add<Image>("ai3Helm", p);
		b.aiTeam3_name_label = Kit.Label("ai3Name", p);
		b.userTeam_fsm = Kit.Fsm(Kit.Obj("userTeam", p));
		b.aiTeam1_fsm = Kit.Fsm(Kit.Obj("aiTeam1", p));
		b.aiTeam2_fsm = Kit.Fsm(Kit.Obj("aiTeam2", p));
		b.aiName1_fsm = Kit.Fsm(Kit.Obj("aiName1", p));
		b.aiName2_fsm = Kit.Fsm(Kit.Obj("aiName2", p));
		b.aiName3_fsm = Kit.Fsm(Kit.Obj("aiName3", p));
		b.team1_checkmark = Kit.Obj("check1", p);
		b.team2_checkmark = Kit.Obj("check2", p);
		b.team3_checkmark = Kit.Obj("check3", p);
		b.trainingInfo = Kit.Label("trainingInfo", p);
		b.trainingCheckmark = Kit.Obj("trainingCheck", p);
		b.buyTrainButton = Kit.Add<Button>("buyTrain", p);
		b.buyTrainLabel = Kit.Label("buyTrainLabel", p);
		b.buyTrainQues = Kit.Label("buyQuestion", p);
		b.trainMenuFsm = Kit.Fsm(Kit.Obj("trainMenu", p));
		Engine.EndScene();
		Engine.Frame();
		return h;
	}

	/// <summary>Does what a state machine starts, then runs frames until it is sent the event that ends it.</summary>
	public static void Await(PlayMakerFSM fsm, string eventName, Action start)
	{
		int before = fsm.Fsm.events.Count(e => e == eventName);
		start();
		for (int i = 0; i < 100 && fsm.Fsm.events.Count(e => e == eventName) == before; i++) Engine.Frame();
	}

	/// <summary>The hub's state machine starts loadBowlInfo as a coroutine; it ends with doneLoading.</summary>
	public static void LoadInfo(Hub h)
	{
		Await(h.fsm, "doneLoading", () => h.info.StartCoroutine(h.info.loadBowlInfo()));
	}

	/// <summary>What the player sees after each step in the team browser and the bowl hub.</summary>
	public static void Run()
	{
		Kit.Screen("Team info");
		var t = LoadTeamInfo();
		Kit.Say("teams to browse: " + PlayerPrefs.GetInt("totalTeams"));
		Await(t.fsm, "fadeInNow", t.assets.setInitialTeam);
		ShowTeam(t, "first team");
		Await(t.fsm, "fadeInNow", t.assets.previousTeam);
		ShowTeam(t, "previous (before the first)");
		Await(t.fsm, "fadeInNow", t.assets.nextTeam);
		ShowTeam(t, "next (past the last)");
		Await(t.fsm, "fadeInNow", t.assets.nextTeam);
		ShowTeam(t, "next");
		// graphicsPref is 0 only for this reload and is set back to 1 right after.
		PlayerPrefs.SetInt("graphicsPref", 0);
		Await(t.fsm, "fadeInNow", t.assets.reloadTeam);
		ShowTeam(t, "graphicsPref 0, reload");
		PlayerPrefs.SetInt("graphicsPref", 1);
		Kit.Say("events: " + Kit.Events(t.fsm) + "; each skill bar sent: " + Kit.Events(t.skillFsms[0]));

		Kit.Screen("Bowl hub: new bowl");
		// Written before the hub loads, so the first reading shows 60. addCash then raises it to
		// 160 before setupTraining, so the training button reflects the new amount; bowl 100's
		// trainingCost in AddBowlData is 100.
		PlayerPrefs.SetInt("inGameCash", 60);
		var h = LoadBowlHub();
		LoadInfo(h);
		ShowHub(h);
		h.cash.amountToAdd = 100;
		h.cash.addCash();
		h.info.setupTraining();
		Kit.Say("cash +100 -> " + h.cash.cashLabel.text);
		ShowTraining(h);
		// The same button is pressed twice: once before the purchase, showing the question, and
		// again after boughtTraining.
		h.info.trainingBuyPress();
		Kit.Say("buy pressed: " + h.info.buyTrainQues.text);
		h.info.boughtTraining();
		Kit.Say("bought: cash " + h.cash.cashLabel.text + ", saved " + PlayerPrefs.GetInt("inGameCash") + ", train_1_progress " + PlayerPrefs.GetInt("train_1_progress"));
		ShowTraining(h);
		h.info.trainingBuyPress();
		Kit.Say("go train pressed: trainingIndex " + PlayerPrefs.GetInt("trainingIndex") + ", currentAIteam " + PlayerPrefs.GetInt("currentAIteam"));
		Kit.Say("events: " + Kit.Events(h.fsm) + "; training menu: " + Kit.Events(h.info.trainMenuFsm));

		Kit.Screen("Bowl hub: during a game");
		// As a saved match leaves them. Nothing in the scripts clears isNewBowl; a scene's state machine
		// must have, so it is cleared here.
		PlayerPrefs.SetInt("isNewBowl", 0);
		PlayerPrefs.SetInt("currentlyInGame", 12345);
		PlayerPrefs.SetString("playingAgainst", "Harbor Gulls");
		PlayerPrefs.SetInt("teamA_score", 7);
		PlayerPrefs.SetInt("teamB_score", 10);
		PlayerPrefs.SetInt("quarter", 3);
		PlayerPrefs.SetInt("minutesLeft", 4);
		// A fresh hub is loaded so LoadInfo works from the keys just written.
		h = LoadBowlHub();
		LoadInfo(h);
		ShowHub(h);

		Kit.Screen("Bowl hub: after a win");
		// As saveOverallProgress leaves them after the first win.
		PlayerPrefs.SetInt("currentlyInGame", 0);
		PlayerPrefs.SetInt("bowl_1_progress", 2);
		PlayerPrefs.SetString("bowlInfoText", "Nice win!\n");
		h = LoadBowlHub();
		LoadInfo(h);
		ShowHub(h);
	}

	/// <summary>
	/// Blank pieces are dropped, so "Nice win!\n" prints as "Nice win!".
	/// </summary>
	static string Lines(string text)
	{
		return string.Join(" / ", text.Split('\n').Where(s => s.Length > 0));
	}

	/// <summary>
	/// Alpha is left out; for example, (0.8, 0.1, 0.1) prints as "0.80 0.10 0.10".
	/// </summary>
	static string Rgb(Color c)
	{
		return c.r.ToString("F2") + " " + c.g.ToString("F2") + " " + c.b.ToString("F2");
	}

	static void ShowTeam(TeamInfo t, string step)
	{
		var a = t.assets;
		var close = a.playerClose.transform.Find("Player").GetComponent<SkinnedMeshRenderer>().sharedMaterials;
		var far = a.playerFar.transform.Find("Player").GetComponent<SkinnedMeshRenderer>().sharedMaterials;
		Kit.Say(step + ": " + a.team_name_label.text + " (currentAIteam " + PlayerPrefs.GetInt("currentAIteam") + "), helmet " + Rgb(a.helmetGraphic.color));
		Kit.Say("  close player " + string.Join(" ", close.Select(m => m.name + "(" + Rgb(m.color) + ")")) + ", far " + string.Join(" ", far.Select(m => m.name)) + ", helmets " + a.helmetClose.GetComponent<MeshRenderer>().sharedMaterial.name + " " + a.helmetFar.GetComponent<MeshRenderer>().sharedMaterial.name);
		Kit.Say("  skills " + string.Join(" ", skillNames.Zip(Fills(a), (n, f) => n + " " + f.ToString("F2"))));
	}

	/// <summary>
	/// " (beaten)" follows an AI team only while its checkmark is active.
	/// </summary>
	static void ShowHub(Hub h)
	{
		var b = h.info;
		Kit.Say("info: " + Lines(b.bowlInfoLabel.text));
		Kit.Say("teams: " + b.user_name_label.text + " vs " + b.aiTeam1_name_label.text + (b.team1_checkmark.activeSelf ? " (beaten)" : "") + ", " + b.aiTeam2_name_label.text + (b.team2_checkmark.activeSelf ? " (beaten)" : "") + ", " + b.aiTeam3_name_label.text + (b.team3_checkmark.activeSelf ? " (beaten)" : "") + "; user team: " + Kit.Events(b.userTeam_fsm) + "; currentAIteam " + PlayerPrefs.GetInt("currentAIteam"));
		Kit.Say("cash " + h.cash.cashLabel.text);
		ShowTraining(h);
	}

	static void ShowTraining(Hub h)
	{
		var b = h.info;
		Kit.Say("training: " + Lines(b.trainingInfo.text) + "; button \"" + b.buyTrainLabel.text + "\" " + (b.buyTrainButton.interactable ? "unlocked" : "locked") + (b.trainingCheckmark.activeSelf ? ", checkmark" : ""));
	}
}
