using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using eAchievements = ElneRex.SaveData.cSaveDataComponent_Achievements.cAchievements.eAchievements;

public class ParadeTests : GameTest
{
	/// <summary>The parade's intro, reveal and camera pan, until the suspects can be picked.</summary>
	const float IntroTime = 7f;

	static cIdentityParadeScreen Parade { get { return Main.IdentityParadeScreen; } }

	static Color Colour(Transform mesh)
	{
		return mesh.GetComponent<Renderer>().materials[0].GetColor(Shader.PropertyToID("_Colour"));
	}

	/// <summary>The clues on show: each clue panel holds a copy of one of the crime lord's parts, in its colour.</summary>
	static List<(string item, Color colour)> Clues()
	{
		return Parade.m_ClueParents
			.Select(p => p.m_SuspectInstance.GetComponentsInChildren<Renderer>(true).Select(r => r.transform).Single(t => t.name.EndsWith(" mesh(Clone)")))
			.Select(t => (t.name.Substring(0, t.name.Length - " mesh(Clone)".Length), Colour(t))).ToList();
	}

	/// <summary>Whether the suspect wears that item (its part has the item built) in that colour.</summary>
	static bool Wears(cSuspectPanel suspect, string item, Color colour)
	{
		Transform part = suspect.m_SuspectInstance.GetComponentsInChildren<Transform>(true).Single(t => t.name == item);
		return part.childCount > 1 && Colour(part.GetChild(0)) == colour;
	}

	/// <summary>The one suspect matching every clue.</summary>
	static cSuspectPanel CrimeLord()
	{
		List<(string item, Color colour)> clues = Clues();
		return Parade.m_SuspectPanels.Single(s => clues.All(c => Wears(s, c.item, c.colour)));
	}

	/// <summary>The suspect standing at the pick point, in front of the line-up's view.</summary>
	static cSuspectPanel InFront()
	{
		float x = Parade.m_ScrollView.transform.position.x;
		return Parade.m_SuspectPanels.OrderBy(s => Mathf.Abs(s.transform.position.x - x)).First();
	}

	/// <summary>A line of the screen, after its key.</summary>
	static string Line(string screen, string key)
	{
		return screen.Split('\n').Select(l => l.TrimEnd('\r')).Single(l => l.StartsWith(key + ": ")).Substring(key.Length + 2);
	}

	/// <summary>
	/// Reads the clues and the line-up (left to right) off the screen, drags until the suspect wearing every clue (or, for a
	/// wrong pick, the first who doesn't) stands at the pick point, and picks; returns the suspect picked.
	/// </summary>
	cSuspectPanel Pick(bool crimeLord)
	{
		string[] clues = Line(m_Host.Screen(), "clues").Split(", ");
		int target = System.Array.FindIndex(Line(m_Host.Screen(), "suspects").Split(" | "), s => clues.All(c => (s + ",").Contains(" " + c + ",")) == crimeLord);
		for (int i = 0; i < Parade.m_SuspectPanels.Length; i++)
		{
			int at = System.Array.FindIndex(Line(m_Host.Screen(), "suspects").Split(" | "), s => s.Contains(" (at the pick point) "));
			if (at == target) break;
			m_Host.Command(target < at ? "drag Suspects right" : "drag Suspects left");
		}
		Assert.Contains(" (at the pick point) ", Line(m_Host.Screen(), "suspects").Split(" | ")[target]);
		cSuspectPanel picked = InFront();
		m_Host.Press(cButton.eButton.PICK_IDENTITY_PARADE);
		return picked;
	}

	/// <summary>
	/// With the clues for a parade saved, the game started again (or, in this session, the environment screen entered and
	/// left): the title enters the parade.
	/// </summary>
	void EnterParade(bool restart = true)
	{
		for (int i = 0; i < Main.GameManager.m_EconomyData.m_CluesNeededForIdentityParade; i++) Main.SaveDataPlayer.IncrementClues();
		Main.TimeManager.MarkSaveDirty();
		if (restart) Restart();
		else foreach (cButton.eButton button in new[] { cButton.eButton.ENTER_ENVIRONMENT_SCREEN, cButton.eButton.TITLE_SCREEN_ENTER }) { m_Host.Press(button); m_Host.Wait(1f); }
		Assert.Equal(cGameManager.eState.IDENTITY_PARADE, Main.GameManager.m_State);
		m_Host.Wait(IntroTime);
	}

	/// <summary>Plays a parade, picks the crime lord and leaves for the environment screen.</summary>
	void CatchCrimeLord()
	{
		EnterParade();
		Pick(true);
		m_Host.Wait(3f);
		m_Host.Press(cButton.eButton.EXIT_IDENTITY_PARADE);
		m_Host.Wait(1f);
	}

	static int ColourIndex(Color colour)
	{
		cSuspectData data = Main.GameManager.m_SuspectData;
		return System.Array.FindIndex(data.m_SuspectColours, c => c.m_Colour == colour);
	}

	/// <summary>A ready bag (it can give a clue) opened, and what comes after answered.</summary>
	void OpenABag()
	{
		OpenAReadyBag();
		// What may come up after, answered as a player does: a character won with the items, the request to allow
		// notifications (the first bag of the day).
		for (int i = 0; i < 3 && Main.PopupManager.IsAnyPopupShown(); i++)
		{
			if (Main.UIManager.IsPageActive(cPage.ePage.CHARACTER_WON_SCREEN)) m_Host.Press(cButton.eButton.SHARE_CHARACTER_LEAVE);
			if (Main.UIManager.IsPageActive(cPage.ePage.ALLOW_NOTIFICATIONS_SCREEN)) m_Host.Press(cButton.eButton.ALLOW_NOTIFICATIONS_LATER);
			m_Host.Wait(1f);
		}
	}

	[Fact]
	public void CluesFromBagsReachingTheThresholdEnterTheParadeOnTheTitleScreen()
	{
		// A returning player, past the tutorials; the first bags opened each give a clue.
		for (cFTUEManager.eFTUEType type = cFTUEManager.eFTUEType.MAIN_GAMEPLAY; type <= cFTUEManager.eFTUEType.ENVIRONMENTS; type++)
			Main.SaveDataPlayer.SetFTUEStage(type, cFTUEManager.eFTUEStage.DONE);
		int needed = Main.GameManager.m_EconomyData.m_CluesNeededForIdentityParade;
		// The top bar counts them.
		Assert.Contains("Clues=\"0/" + needed + "\"", m_Host.Screen());
		for (int i = 0; i < needed - 1; i++) OpenABag();
		Assert.Equal(needed - 1, Main.SaveDataPlayer.GetClues());
		Assert.Contains("Clues=\"" + (needed - 1) + "/" + needed + "\"", m_Host.Screen());
		Assert.Equal(cGameManager.eState.TITLE_SCREEN, Main.GameManager.m_State);

		OpenABag();
		Assert.Equal(cGameManager.eState.IDENTITY_PARADE, Main.GameManager.m_State);
		m_Host.Wait(IntroTime);
		// The clues were spent on the parade and fly from the top bar onto its clue panels.
		Assert.Equal(0, Main.SaveDataPlayer.GetClues());
		Assert.Equal(needed, Clues().Count);

		// Clues at the threshold when the game starts: the title screen enters the parade.
		EnterParade();
	}

	[Fact]
	public void TheParadeShowsTheCluesOnTheCrimeLordAndPartlyOnTheDecoys()
	{
		EnterParade();
		List<(string item, Color colour)> clues = Clues();
		cSuspectPanel crimeLord = CrimeLord();
		int[] itemsInCommon = Main.GameManager.m_SuspectData.m_ItemsInCommon;
		// Each decoy shares as many clues as the suspect data gives it (never all of them).
		int[] shared = Parade.m_SuspectPanels.Where(s => s != crimeLord).Select(s => clues.Count(c => Wears(s, c.item, c.colour))).OrderBy(n => n).ToArray();
		Assert.Equal(itemsInCommon.Select(n => System.Math.Min(n, clues.Count - 1)).OrderBy(n => n).ToArray(), shared);
		// Each clue panel's mannequin is built once, by its own part.
		Assert.All(Parade.m_ClueParents, p => Assert.Single(p.m_SuspectInstance.GetComponentsInChildren<Transform>(true), t => t.name == "Mannequin"));
	}

	[Fact]
	public void EachSuspectChangesItsIdleAnimationAtMostOnceASecond()
	{
		EnterParade();
		// Each change draws a new speed for the suspect's animator; over three seconds, at most four draws.
		Animator[] animators = Parade.m_SuspectPanels.Select(s => s.m_SuspectInstance.GetComponent<cIdentikitAnim>().m_Animator).ToArray();
		float[] speeds = animators.Select(a => a.speed).ToArray();
		int[] changes = new int[animators.Length];
		WaitUntil(() => false, 3f, () =>
		{
			for (int i = 0; i < animators.Length; i++)
				if (animators[i].speed != speeds[i]) { changes[i]++; speeds[i] = animators[i].speed; }
		});
		Assert.All(changes, n => Assert.InRange(n, 0, 4));
	}

	[Fact]
	public void FewerItemsFitForCluesThanCluePanelsShowEachClueOnce()
	{
		// Suspect data whose heads, legs and glasses never make clues: a crime lord has two items fit for clues (hair and top,
		// or top and hat, which bars the hair), one fewer than the clue panels.
		foreach (string item in new[] { "FaceHead", "LegsJeans", "LegsShorts", "GlassesSunglasses" })
			Main.GameManager.m_SuspectData.m_SuspectCategories.SelectMany(c => c.m_SuspectItems).Single(i => i.name == item).m_CanBeUsedForClue = false;
		EnterParade(false);
		string[] clues = Line(m_Host.Screen(), "clues").Split(", ");
		Assert.Equal(2, clues.Distinct().Count());
		Assert.Equal(2, clues.Length);
	}

	[Fact]
	public void SuspectsKeepTheirOwnColoursWhenTheColoursShareOneMaterial()
	{
		// The suspect colours swap in one material of the art, which they all share.
		Material shared = new Material((Shader)null);
		foreach (cSuspectColourData colour in Main.GameManager.m_SuspectData.m_SuspectColours) colour.m_Material = shared;
		EnterParade(false);
		// Each suspect's head shows a skin colour, its top a clothes colour.
		cSuspectData data = Main.GameManager.m_SuspectData;
		foreach (cSuspectPanel suspect in Parade.m_SuspectPanels)
		{
			Transform[] parts = suspect.m_SuspectInstance.GetComponentsInChildren<Transform>(true);
			Assert.Contains(Colour(parts.Single(t => t.name == "FaceHead mesh")), data.m_SkinColours.Select(c => c.m_Colour));
			Assert.DoesNotContain(Colour(parts.Single(t => t.name.StartsWith("Top") && t.childCount > 1).GetChild(0)), data.m_SkinColours.Select(c => c.m_Colour));
		}
	}

	[Fact]
	public void PickingTheCrimeLordCatchesItWithItsNameAndColours()
	{
		EnterParade();
		cSuspectPanel crimeLord = CrimeLord();
		// Its skin and hair: the colours of the head and of the hair it wears.
		Transform[] parts = crimeLord.m_SuspectInstance.GetComponentsInChildren<Transform>(true);
		Color skin = Colour(parts.Single(t => t.name == "FaceHead mesh"));
		Color hair = Colour(parts.Single(t => (t.name == "HairShort" || t.name == "HairLong") && t.childCount > 1).GetChild(0));
		Assert.Same(crimeLord, Pick(true));
		m_Host.Wait(3f);

		Assert.Contains("CRIME_LORD_FOUND_SCREEN", m_Host.Screen());
		Assert.Contains("\"Lady Pinch\"", m_Host.Screen());
		Assert.Contains("\"LONDON\"", m_Host.Screen());
		Material found = Main.CrimeLordFoundScreen.GetComponentInChildren<cCrimeLord>().GetComponent<MeshRenderer>().sharedMaterial;
		Assert.Equal(new[] { skin, hair }, new[] { found.GetColor(cGameManager.m_SkinColourStringHash), found.GetColor(cGameManager.m_HairColourStringHash) });

		// Out to the environment screen: the first of London's three jail cells holds it.
		m_Host.Press(cButton.eButton.EXIT_IDENTITY_PARADE);
		m_Host.Wait(1f);
		Assert.Equal(cGameManager.eState.ENVIRONMENT_SCREEN, Main.GameManager.m_State);
		Assert.Contains("\"1/3\"", m_Host.Screen());
		cJailCell[] cells = Main.EnvironmentScreen.GetComponentsInChildren<cJailCell>(true).OrderBy(c => c.name).Take(3).ToArray();
		Assert.Equal(new[] { true, false, false }, cells.Select(c => c.m_CriminalHolder.GetComponentsInChildren<cCrimeLord>(true).Any(l => l.gameObject.activeSelf)).ToArray());

		Restart();
		Assert.Equal(1, Main.SaveDataPlayer.GetCrimeLordsCaught(eEnvironment.ENVIRONMENT_1));
		Assert.Equal(ColourIndex(skin), Main.SaveDataPlayer.GetCrimeLordSkinColour(eEnvironment.ENVIRONMENT_1, 0));
		Assert.Equal(ColourIndex(hair), Main.SaveDataPlayer.GetCrimeLordHairColour(eEnvironment.ENVIRONMENT_1, 0));
	}

	[Fact]
	public void CatchingAnAreasLastCrimeLordUnlocksTheNextAreaAndItsCharacter()
	{
		// London's other crime lords caught in earlier sessions.
		int needed = Main.EnvironmentManager.GetEnvironmentData(eEnvironment.ENVIRONMENT_1).CrimeLordsToUnlockNext;
		for (int i = 1; i < needed; i++) Main.SaveDataPlayer.IncrementCrimeLordsCaught(eEnvironment.ENVIRONMENT_1);
		EnterParade();
		Assert.False(Main.SaveDataPlayer.IsEnvironmentUnlocked(eEnvironment.ENVIRONMENT_2));
		Pick(true);
		m_Host.Wait(3f);
		m_Host.Press(cButton.eButton.EXIT_IDENTITY_PARADE);
		// The environment screen plays the queued unlock and moves on to the new area, where the next runs go.
		m_Host.Wait(3f);
		Assert.Contains("\"New York\"", m_Host.Screen());

		Restart();
		Assert.True(Main.SaveDataPlayer.IsEnvironmentUnlocked(eEnvironment.ENVIRONMENT_2));
		Assert.False(Main.SaveDataPlayer.IsEnvironmentUnlocked(eEnvironment.ENVIRONMENT_3));
		Assert.Equal(eEnvironment.ENVIRONMENT_2, Main.SaveDataPlayer.GetCurrentEnvironment());
		// New York's own character comes with it, not selected; the Wild West's stays locked.
		Assert.True(Main.CharacterManager.GetCharacterWithSoomlaID("character_americanpolice").m_Unlocked);
		Assert.False(Main.CharacterManager.GetCharacterWithSoomlaID("character_sheriff").m_Unlocked);
		Assert.Equal("character_englishpolice", Main.Characters.SelectedItem);
	}

	[Fact]
	public void AWrongPickFailsAndAVideoRetryHidesThatSuspectAndRestartsTheTimer()
	{
		CatchCrimeLord();
		EnterParade();
		cSuspectPanel wrong = Pick(false);
		m_Host.Wait(1f);
		Assert.Contains("IDENTITY_PARADE_FAIL_SCREEN", m_Host.Screen());
		Assert.Contains("WRONG!", m_Host.Screen());
		Assert.Equal(1, Main.SaveDataPlayer.GetCrimeLordsCaught(eEnvironment.ENVIRONMENT_1));

		AdFrameworkInterface.TestGivesAd("IdentityParade", 1);
		m_Host.Press(cButton.eButton.IDENTITY_PARADE_WATCH_VIDEO);
		m_Host.Wait(1f);
		Assert.DoesNotContain("IDENTITY_PARADE_FAIL_SCREEN", m_Host.Screen());
		Assert.False(wrong.gameObject.activeSelf);
		Assert.True(Parade.m_TimerBar.sizeDelta.x > 0.9f * Parade.m_TimerBackground.sizeDelta.x);
		// A drag that ends at the hidden suspect settles on one still standing; the crime lord can be picked.
		Assert.Same(wrong, InFront());
		string away = wrong == Parade.m_SuspectPanels[0] ? "left" : "right";
		m_Host.Command("drag Suspects " + away);
		m_Host.Command("drag Suspects " + (away == "left" ? "right" : "left"));
		m_Host.Wait(2f);
		Assert.True(InFront().gameObject.activeSelf);
		Pick(true);
		m_Host.Wait(3f);
		Assert.Contains("CRIME_LORD_FOUND_SCREEN", m_Host.Screen());
	}

	[Fact]
	public void RunningOutOfTimeFails()
	{
		CatchCrimeLord();
		EnterParade();
		m_Host.Wait(Main.GameManager.m_EconomyData.m_SecondsToIdentifyCrimeLord + 1f);
		Assert.Contains("IDENTITY_PARADE_FAIL_SCREEN", m_Host.Screen());
		Assert.Contains("TIME UP!", m_Host.Screen());
		Assert.Equal(1, Main.SaveDataPlayer.GetCrimeLordsCaught(eEnvironment.ENVIRONMENT_1));
	}
}
