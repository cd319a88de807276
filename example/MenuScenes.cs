// The menu scenes, built as their Inspector held them: the title (first launch and team import), the
// bowl-select carousel, the scrimmage setup and the settings screens.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class MenuScenes
{
	/// <summary>
	/// Entry i belongs to bowl (i + 1) * 100, the order AddBowlData gives bowlIndex; for example,
	/// entry 3 is bowl 400.
	/// </summary>
	public static readonly string[] bowlNames = { "Sunrise Bowl", "Sunset Bowl", "Chilly Bowl", "Stormy Bowl", "Harvest Bowl", "Canyon Bowl", "Lakeside Bowl", "Summit Bowl", "Island Bowl", "Championship Bowl" };

	public class Title
	{
		public defaultPlayerPrefs prefs;
		public teamDataImport import;
		public GameObject debugPanel;
	}

	/// <summary>The title scene: first-launch defaults, the team import and the debug panel.</summary>
	public static Title LoadTitle()
	{
		Engine.Reset();
		Engine.BeginScene();
		var t = new Title();
		t.prefs = Kit.Add<defaultPlayerPrefs>("prefs");
		t.import = Kit.Add<teamDataImport>("teamData");
		t.import.teamTextAsset = Kit.TeamCsv();
		// The range is inclusive at both ends: a start of 1 and a stop of 20 give 20 slots. Every
		// import array gets this length before EndScene, so Awake finds them sized.
		int n = t.import.stopIndex - t.import.startIndex + 1;
		var imp = t.import;
		imp.teamNames = new string[n]; imp.jersey_r = new string[n]; imp.jersey_g = new string[n]; imp.jersey_b = new string[n];
		imp.pants_r = new string[n]; imp.pants_g = new string[n]; imp.pants_b = new string[n]; imp.receiveSkill = new string[n];
		imp.passAccSkill = new string[n]; imp.passPowSkill = new string[n]; imp.passIQSkill = new string[n]; imp.passDefenseSkill = new string[n];
		imp.defLineSkill = new string[n]; imp.offLineSkill = new string[n]; imp.tackleSkill = new string[n]; imp.rushingSkill = new string[n];
		imp.kickingSkill = new string[n]; imp.runToPassRatio = new string[n];
		t.debugPanel = Kit.Obj("debugPanel");
		t.debugPanel.AddComponent<debugCheck>();
		Engine.EndScene();
		Engine.Frame();
		return t;
	}

	/// <summary>The bowl catalogue object every bowl scene holds, with its Inspector arrays.</summary>
	public static bowlData AddBowlData()
	{
		var data = Kit.Add<bowlData>("bowlData", null, "bowlData");
		// ToArray hands bowlData its own copy, so nothing written to it reaches the shared
		// bowlNames.
		data.bowlName = bowlNames.ToArray();
		data.bowlIndex = Enumerable.Range(1, 10).Select(i => i * 100).ToArray();
		data.maxProgress = Enumerable.Repeat(3, 10).ToArray();
		data.trainingInfo = Enumerable.Range(1, 10).Select(i => "Drill " + i + ": beat the scout team").ToArray();
		data.trainingIndex = Enumerable.Range(1, 10).Select(i => (i - 1) % 4 + 1).ToArray();
		data.training_aiIndex = Enumerable.Range(1, 10).ToArray();
		data.trainingCost = Enumerable.Range(1, 10).Select(i => i * 100).ToArray();
		return data;
	}

	public class BowlSelect
	{
		public bowlSelect select;
		public RingCardDeck deck;
		public Card[] cards;
		public PlayMakerFSM fsm;
		public playButton[] playButtons;
	}

	/// <summary>The bowl-select scene: ten cards on a ring, bowl 1000 first and bowl 100 last.</summary>
	public static BowlSelect LoadBowlSelect()
	{
		Engine.Reset();
		Engine.BeginScene();
		var b = new BowlSelect();
		AddBowlData();
		b.deck = Kit.Add<RingCardDeck>("carousel");
		b.cards = new Card[10];
		b.playButtons = new playButton[10];
		for (int i = 0; i < 10; i++)
		{
			var cardObj = Kit.Obj("card" + i, b.deck.transform);
			var card = cardObj.AddComponent<Card>();
			card.myBowlIndex = (10 - i) * 100;
			var icons = cardObj.AddComponent<bowlIcons>();
			icons.icon = Kit.Add<SpriteRenderer>("icon", cardObj.transform);
			icons.lockedColor = Kit.Rgb(0.3f, 0.3f, 0.3f);
			icons.unlockedColor = Color.white;
			icons.newLabel = Kit.Obj("new", cardObj.transform, null, false);
			icons.comingSoon = Kit.Obj("comingSoon", cardObj.transform, null, false);
			var play = Kit.Add<playButton>("play", cardObj.transform);
			play.myEnableIndex = card.myBowlIndex;
			play.newIcon = Kit.Obj("newIcon", play.transform, null, false);
			b.cards[i] = card;
			b.playButtons[i] = play;
		}
		// The state machine is attached before bowlSelect, so it already exists when EndScene
		// awakes the script.
		var selectObj = Kit.Obj("bowlSelect");
		b.fsm = Kit.Fsm(selectObj);
		b.select = selectObj.AddComponent<bowlSelect>();
		b.select.cardDeck = b.deck;
		b.select.selectedBowlText = Kit.Label("title", selectObj.transform);
		b.select.selectButton = Kit.Add<Button>("select", selectObj.transform);
		b.select.selectButtLabel = Kit.Label("selectLabel", selectObj.transform);
		b.select.labelActive = Color.white;
		b.select.labelInactive = Kit.Rgb(0.5f, 0.5f, 0.5f);
		b.select.warningLabel = Kit.Label("warning", selectObj.transform);
		// bowlIconObjects follow bowlData's order: bowl 100 first.
		b.select.bowlIconObjects = b.cards.Reverse().Select(c => c.gameObject).ToArray();
		Engine.EndScene();
		return b;
	}

	public class Scrimmage
	{
		public scrimmageSetup setup;
		public PlayMakerFSM playButtonFsm;
	}

	/// <summary>
	/// Uses the same catalogue as the other bowl scenes, and a single Frame runs Start before the
	/// info label is read.
	/// </summary>
	public static Scrimmage LoadScrimmageSetup()
	{
		Engine.Reset();
		Engine.BeginScene();
		var s = new Scrimmage();
		AddBowlData();
		s.setup = Kit.Add<scrimmageSetup>("scrimmage");
		s.setup.scrimmageInfoLabel = Kit.Label("info", s.setup.transform);
		s.playButtonFsm = Kit.Fsm(Kit.Obj("playButton"));
		// Both the Scrimmage record and the setup hold the same state machine, so Run can read the
		// events the setup sends it.
		s.setup.playButtonFsm = s.playButtonFsm;
		Engine.EndScene();
		Engine.Frame();
		return s;
	}

	public class Settings
	{
		public colorPrefs colors;
		public cashControl cash;
		public PlayMakerFSM cashFsm;
		public myTeamInfo team;
		public levelOfDiff diff;
		public escape back;
		public PlayMakerFSM backFsm;
	}

	/// <summary>A team model with the "Player" child holding the three-slot skinned mesh.</summary>
	public static GameObject AddTeamModel(string name, Color jersey, Color pants, out GameObject helmet)
	{
		var model = Kit.Obj(name);
		var mesh = Kit.Add<SkinnedMeshRenderer>("Player", model.transform);
		mesh.sharedMaterials = new[] { new Material { name = "jersey", color = jersey }, new Material { name = "stripe" }, new Material { name = "pants", color = pants } };
		helmet = Kit.Obj(name + "Helmet");
		helmet.AddComponent<MeshRenderer>();
		return model;
	}

	/// <summary>
	/// Names run prefix0 up to prefix(count - 1); for example, "mobile", 5 gives mobile0 to
	/// mobile4.
	/// </summary>
	public static Material[] SharedMaterials(string prefix, int count)
	{
		return Enumerable.Range(0, count).Select(i => new Material { name = prefix + i }).ToArray();
	}

	/// <summary>The settings and team screens: colour picker, cash, team materials, difficulty and back key.</summary>
	public static Settings LoadSettings()
	{
		Engine.Reset();
		Engine.BeginScene();
		var s = new Settings();
		s.colors = Kit.Add<colorPrefs>("colors");
		var cashObj = Kit.Obj("cash", null, "cash");
		s.cashFsm = Kit.Fsm(cashObj);
		s.cash = cashObj.AddComponent<cashControl>();
		s.cash.cashLabel = Kit.Label("cashLabel", cashObj.transform);
		s.team = Kit.Add<myTeamInfo>("myTeam");
		s.team.playerClose = AddTeamModel("playerClose", Kit.Rgb(0.8f, 0.1f, 0.1f), Kit.Rgb(0.9f, 0.9f, 0.9f), out s.team.helmetClose);
		s.team.playerFar = AddTeamModel("playerFar", Kit.Rgb(0.8f, 0.1f, 0.1f), Kit.Rgb(0.9f, 0.9f, 0.9f), out s.team.helmetFar);
		s.team.standardShared = SharedMaterials("standard", 7);
		s.team.mobileShared = SharedMaterials("mobile", 5);
		s.diff = Kit.Add<levelOfDiff>("difficulty");
		s.diff.diffSlider = Kit.Add<Slider>("slider", s.diff.transform);
		s.diff.slider_bg = Kit.Add<Image>("sliderBg", s.diff.transform);
		s.diff.lockIcon = Kit.Obj("lock", s.diff.transform, null, false);
		s.diff.bgDisabled = Kit.Rgb(0.4f, 0.4f, 0.4f);
		s.diff.diff_label = Kit.Label("diffLabel", s.diff.transform);
		s.diff.min_label = Kit.Label("min", s.diff.transform);
		s.diff.med_label = Kit.Label("med", s.diff.transform);
		s.diff.max_label = Kit.Label("max", s.diff.transform);
		s.diff.cautionImage = Kit.Add<Image>("caution", s.diff.transform);
		var backObj = Kit.Obj("backKey");
		s.backFsm = Kit.Fsm(backObj);
		s.back = backObj.AddComponent<escape>();
		s.back.toTitle = true;
		Engine.EndScene();
		Engine.Frame();
		return s;
	}

	/// <summary>What each menu screen shows, in the order a player meets them.</summary>
	public static void Run()
	{
		PlayerPrefs.DeleteAll();
		Kit.Screen("Title: first launch");
		var title = LoadTitle();
		Kit.Say("openedYet " + PlayerPrefs.GetInt("openedYet") + ", skill cap " + PlayerPrefs.GetInt("savedMaxSkillLevels") + ", bowl " + PlayerPrefs.GetInt("currentBowlIndex") + ", cash " + PlayerPrefs.GetInt("inGameCash"));
		Kit.Say("debug panel shown: " + title.debugPanel.activeSelf);
		var names = PlayerPrefsX.GetStringArray("teamNames");
		Kit.Say("teams imported: " + PlayerPrefs.GetInt("totalTeams") + " (" + names.First() + " ... " + names.Last() + ")");

		Kit.Screen("Bowl select");
		var bowls = LoadBowlSelect();
		// setupCarousel comes before enableCarousel, and 30 frames then pass before the first
		// reading.
		bowls.select.setupCarousel();
		bowls.select.enableCarousel();
		Engine.Frames(30);
		ShowBowlSelect(bowls);
		Kit.Say("drag right");
		// The drag is followed by 30 frames before the carousel is read again.
		Kit.Drag(300f);
		Engine.Frames(30);
		ShowBowlSelect(bowls);
		// Every play button checks its status before activeSelf is read; buttons are listed by
		// myEnableIndex, their bowl number.
		foreach (var p in bowls.playButtons) p.checkPlayStatus();
		Kit.Say("play buttons shown for bowls: " + string.Join(" ", bowls.playButtons.Where(p => p.gameObject.activeSelf).Select(p => p.myEnableIndex)));
		// The opponent is saved before disableCarousel, whose warning label is shown next.
		PlayerPrefs.SetString("playingAgainst", names[1]);
		bowls.select.disableCarousel();
		Kit.Say("carousel disabled: " + bowls.select.warningLabel.text);
		bowls.select.enableCarousel();
		Engine.Frame();
		Kit.Say("carousel enabled again; events: " + Kit.Events(bowls.fsm));

		Kit.Screen("Scrimmage setup");
		var scrim = LoadScrimmageSetup();
		Kit.Say(scrim.setup.scrimmageInfoLabel.text);
		scrim.setup.set_ai_index();
		Kit.Say("currentAIteam " + PlayerPrefs.GetInt("currentAIteam") + "; events: " + Kit.Events(scrim.playButtonFsm));

		Kit.Screen("Settings");
		var set = LoadSettings();
		set.colors.pickedColor = Kit.Rgb(0.1f, 0.2f, 0.9f);
		// pickedColor must be set before saveColor1, which the printed values follow.
		set.colors.saveColor1();
		Kit.Say("team colour 1 saved: " + PlayerPrefs.GetFloat("userColor1_r") + ", " + PlayerPrefs.GetFloat("userColor1_g") + ", " + PlayerPrefs.GetFloat("userColor1_b"));
		set.cash.amountToAdd = 250;
		// Adds 250 and then spends 100, a net change of 150 on whatever cash the title defaults
		// left.
		set.cash.addCash();
		set.cash.useCash(100);
		Kit.Say("cash label " + set.cash.cashLabel.text + ", saved " + PlayerPrefs.GetInt("inGameCash") + "; events: " + Kit.Events(set.cashFsm));
		set.team.swapMaterial();
		Kit.Say("graphicsPref " + PlayerPrefs.GetInt("graphicsPref") + ": player materials " + string.Join(" ", set.team.playerClose.transform.Find("Player").GetComponent<SkinnedMeshRenderer>().sharedMaterials.Select(m => m.name)));
		Kit.Say("difficulty slider interactable: " + set.diff.diffSlider.interactable);
		// The key is released for this one frame only, and the screen's events are read right
		// after it.
		Input.keysUp.Add(KeyCode.Escape);
		Engine.Frame();
		Kit.Say("back key; events: " + Kit.Events(set.backFsm));
	}

	/// <summary>
	/// Icons are listed from bowl 100 up by reversing the ring-ordered cards. "+" marks an icon
	/// whose colour equals Color.white, as unlockedColor does; lockedColor's grey gives "-". For
	/// example, "100+(new)" is bowl 100 with a white icon and its new label active.
	/// </summary>
	static void ShowBowlSelect(BowlSelect b)
	{
		Kit.Say("card: " + b.select.selectedBowlText.text + " (bowl " + b.select.bowlIndex + "), select " + (b.select.selectButton.interactable ? "unlocked" : "locked"));
		Kit.Say("icons: " + string.Join(" ", b.cards.Reverse().Select(c => c.myBowlIndex + (c.GetComponent<bowlIcons>().icon.color == Color.white ? "+" : "-") + (c.transform.Find("new").gameObject.activeSelf ? "(new)" : "") + (c.transform.Find("comingSoon").gameObject.activeSelf ? "(soon)" : ""))));
	}
}
