/*
 * Loads the title, bowl select, scrimmage and settings scenes and checks how their menus read and
 * write PlayerPrefs. It covers first-launch defaults, skill rescaling, the team import, the bowl
 * catalogue, carousel dragging, colours and materials, cash, and the difficulty lock. Each test
 * starts with cleared preferences and seed 7. LoadTitle is called first because it writes the data
 * the other scenes read.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	public MenuTests() { PlayerPrefs.DeleteAll(); Random.InitState(7); }

	[Fact]
	public void FirstLaunchWritesDefaultsOnceAndHidesDebug()
	{
		var title = MenuScenes.LoadTitle();
		// The first launch writes openedYet and the default bowl index 100. A second load keeps a
		// bowl index the player has changed.
		Assert.Equal(12345, PlayerPrefs.GetInt("openedYet"));
		Assert.Equal(100, PlayerPrefs.GetInt("currentBowlIndex"));
		Assert.False(title.debugPanel.activeSelf);
		PlayerPrefs.SetInt("currentBowlIndex", 300);
		MenuScenes.LoadTitle();
		Assert.Equal(300, PlayerPrefs.GetInt("currentBowlIndex"));
	}

	[Fact]
	public void SkillsAreRescaledWhenTheCapChanges()
	{
		MenuScenes.LoadTitle();
		PlayerPrefs.SetInt("savedMaxSkillLevels", 6);
		// Raising the cap from 6 to 12 doubles each saved skill: 3 becomes 6 and 5 becomes 10.
		PlayerPrefs.SetInt("tackleSkillA", 3);
		PlayerPrefs.SetInt("kickingSkillA", 5);
		MenuScenes.LoadTitle();
		Assert.Equal(12, PlayerPrefs.GetInt("savedMaxSkillLevels"));
		Assert.Equal(6, PlayerPrefs.GetInt("tackleSkillA"));
		Assert.Equal(10, PlayerPrefs.GetInt("kickingSkillA"));
		// An install saved before the cap was: its skills are kept.
		PlayerPrefs.SetInt("savedMaxSkillLevels", 0);
		MenuScenes.LoadTitle();
		Assert.Equal(12, PlayerPrefs.GetInt("savedMaxSkillLevels"));
		Assert.Equal(6, PlayerPrefs.GetInt("tackleSkillA"));
	}

	[Fact]
	public void TeamImportStoresEveryColumn()
	{
		MenuScenes.LoadTitle();
		// The import writes all 15 teams into parallel string arrays, one per column. Values are
		// stored as text, and the last column may carry surrounding whitespace.
		Assert.Equal(15, PlayerPrefs.GetInt("totalTeams"));
		var names = PlayerPrefsX.GetStringArray("teamNames");
		Assert.Equal(15, names.Length);
		Assert.Equal("Harbor Gulls", names[0]);
		Assert.Equal("165", PlayerPrefsX.GetStringArray("jersey_r")[0]);
		Assert.Equal("48", PlayerPrefsX.GetStringArray("pants_b")[0]);
		Assert.Equal("11", PlayerPrefsX.GetStringArray("kickingSkill")[14]);
		Assert.Equal("600", PlayerPrefsX.GetStringArray("runToPassRatio")[14].Trim());
	}

	[Fact]
	public void BowlCatalogueLooksUpAndSavesProgress()
	{
		MenuScenes.LoadTitle();
		Engine.BeginScene();
		var data = MenuScenes.AddBowlData();
		Engine.EndScene();
		Assert.Equal("Chilly Bowl", data.returnBowlName(300));
		// An index not in the catalogue returns an empty name, yet it still reports a max progress
		// of 3.
		Assert.Equal("", data.returnBowlName(250));
		Assert.Equal(3, data.returnMaxProgress(250));
		Assert.Equal(4, data.get_aiIndex(200, 2));
		// Bowl progress and training progress are saved and read back per bowl index.
		data.saveBowlProgress(200, 3);
		Assert.Equal(3, data.getBowlProgress(200));
		data.saveTrainingProgress(100, 2);
		Assert.Equal(2, data.getTrainingProgress(100));
	}

	[Fact]
	public void CarouselShowsTheSavedBowlAndTurnsByDrag()
	{
		MenuScenes.LoadTitle();
		var b = MenuScenes.LoadBowlSelect();
		b.select.setupCarousel();
		b.select.enableCarousel();
		// After a few frames the carousel centres the saved Sunrise Bowl card at (0, 0, -5),
		// lights its icon and marks it new. Neighbouring icons stay tinted.
		Engine.Frames(5);
		Assert.Equal("Sunrise Bowl", b.select.selectedBowlText.text);
		Assert.True(b.select.selectButton.interactable);
		Assert.Equal(Color.white, b.cards[9].GetComponent<bowlIcons>().icon.color);
		Assert.NotEqual(Color.white, b.cards[8].GetComponent<bowlIcons>().icon.color);
		Assert.True(b.cards[9].transform.Find("new").gameObject.activeSelf);
		Assert.Equal(new Vector3(0f, 0f, -5f), b.cards[9].transform.localPosition);
		// A 300-unit drag settles on cards[0] after 150 frames, and that card's bowl cannot be
		// selected.
		Kit.Drag(300f);
		Engine.Frames(150);
		Assert.Equal("Championship Bowl", b.select.selectedBowlText.text);
		Assert.False(b.select.selectButton.interactable);
		Assert.True(Vector3.Distance(new Vector3(0f, 0f, -5f), b.cards[0].transform.localPosition) < 0.001f);
		Assert.Equal(new[] { "setupDone" }, b.fsm.Fsm.events);
	}

	[Fact]
	public void DisabledCarouselWarnsAndIgnoresDrags()
	{
		MenuScenes.LoadTitle();
		// With maxBowlEarned at 400, cards[6] is marked new and cards[5] shows coming soon.
		PlayerPrefs.SetInt("maxBowlEarned", 400);
		PlayerPrefs.SetString("playingAgainst", "Iron Rams");
		var b = MenuScenes.LoadBowlSelect();
		b.select.setupCarousel();
		Engine.Frame();
		Assert.True(b.cards[6].transform.Find("new").gameObject.activeSelf);
		Assert.True(b.cards[5].transform.Find("comingSoon").gameObject.activeSelf);
		// Disabling the carousel names the current opponent and bowl in the warning, turns off
		// select and keeps cards[9] current through a drag.
		b.select.disableCarousel();
		Assert.Contains("against Iron Rams in the Sunrise Bowl", b.select.warningLabel.text);
		Assert.False(b.select.selectButton.interactable);
		Kit.Drag(300f);
		Assert.Same(b.cards[9], b.deck.GetCurrentCard());
	}

	[Fact]
	public void ScrimmageNamesTheOpponentAndProceeds()
	{
		MenuScenes.LoadTitle();
		var s = MenuScenes.LoadScrimmageSetup();
		Assert.Equal("Practice in a scrimmage game against the Harbor Gulls.", s.setup.scrimmageInfoLabel.text);
		PlayerPrefs.SetInt("currentAIteam", 9);
		// set_ai_index replaces a stored team 9 with 0, the scrimmage opponent.
		s.setup.set_ai_index();
		Assert.Equal(0, PlayerPrefs.GetInt("currentAIteam"));
		Assert.Equal(new[] { "proceed" }, s.playButtonFsm.Fsm.events);
	}

	[Fact]
	public void ColoursAreSavedAndMaterialsFollowGraphicsPref()
	{
		MenuScenes.LoadTitle();
		var s = MenuScenes.LoadSettings();
		s.colors.pickedColor = new Color(0.1f, 0.2f, 0.3f, 0.5f);
		// The picked colour's channels are saved separately, and the saved colour's alpha is
		// forced to 1 even though 0.5 was picked.
		s.colors.saveColor2();
		Assert.Equal(0.2f, PlayerPrefs.GetFloat("userColor2_g"));
		Assert.Equal(1f, s.colors.savedColor2.a);
		s.team.swapMaterial();
		var mats = s.team.playerClose.transform.Find("Player").GetComponent<SkinnedMeshRenderer>().sharedMaterials;
		Assert.Equal(new[] { "standard1", "standard2", "standard3" }, mats.Select(m => m.name));
		Assert.Equal(Kit.Rgb(0.9f, 0.9f, 0.9f), mats[2].color);
		// graphicsPref 0 switches the player model to the mobile material set.
		PlayerPrefs.SetInt("graphicsPref", 0);
		s.team.swapMaterial();
		mats = s.team.playerFar.transform.Find("Player").GetComponent<SkinnedMeshRenderer>().sharedMaterials;
		Assert.Equal(new[] { "mobile1", "mobile2", "mobile0" }, mats.Select(m => m.name));
	}

	[Fact]
	public void CashIsAddedSpentAndShown()
	{
		MenuScenes.LoadTitle();
		PlayerPrefs.SetInt("inGameCash", 200);
		var s = MenuScenes.LoadSettings();
		Assert.Equal("200", s.cash.cashLabel.text);
		s.cash.amountToAdd = 50;
		// Cash goes 200 + 50 - 120 = 130, and the label and saved value match.
		s.cash.addCash();
		s.cash.useCash(120);
		Assert.Equal("130", s.cash.cashLabel.text);
		Assert.Equal(130, PlayerPrefs.GetInt("inGameCash"));
		Assert.Equal(new[] { "doneAdding" }, s.cashFsm.Fsm.events);
	}

	[Fact]
	public void DifficultyLocksInAGameAndBackKeyGoesToTitle()
	{
		MenuScenes.LoadTitle();
		var free = MenuScenes.LoadSettings();
		Assert.True(free.diff.diffSlider.interactable);
		// With a match in progress the difficulty slider locks and shows its icon.
		PlayerPrefs.SetInt("currentlyInGame", 12345);
		var s = MenuScenes.LoadSettings();
		Assert.False(s.diff.diffSlider.interactable);
		Assert.True(s.diff.lockIcon.activeSelf);
		Input.keysUp.Add(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal(new[] { "escape" }, s.backFsm.Fsm.events);
		// Escape goes to the back FSM while toTitle is true. With toTitle false, Escape requests
		// that the application quit.
		s.back.toTitle = false;
		Input.keysUp.Add(KeyCode.Escape);
		Engine.Frame();
		Assert.True(Application.quitRequested);
	}
}
