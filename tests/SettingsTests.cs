/*
 * Drives the settings, credits and language pages through the test host. It checks that each
 * choice reaches the game (the menu music's mute, the quality level, the localized labels) and
 * survives Restart. Expected label texts come from the language source file, read directly: Term
 * splits each line on commas and takes the row whose first field is the key. Column 1 holds the
 * first language and column 2 the second, in the header's order. Labels and the music source are
 * found with Single, so a missing or duplicated name fails at the lookup.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using ElneRex;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The settings page (music, sounds, haptics, quality, credits) and the language choice.</summary>
public class SettingsTests : GameTest
{
	public SettingsTests()
	{
		// Every test here begins after one second of game time has passed on the host.
		m_Host.Wait(1f);
	}

	/// <summary>The text of the label of that name on that page.</summary>
	static string Label(cPage.ePage page, string name)
	{
		// No true is passed to GetComponentsInChildren, so only active labels are searched and a
		// label on a hidden object is not found.
		return Main.UIManager.TryGetPage(page).GetComponentsInChildren<TMP_Text>().Single(t => t.name == name).text;
	}

	/// <summary>The audio manager's source playing the menu music.</summary>
	static AudioSource MenuMusic()
	{
		// The music entry of kind MAIN_MENU gives the clip. The one AudioSource on the audio
		// manager holding that clip is the one returned.
		AudioClip clip = Main.AudioManager.m_Music.Single(m => m.m_Music == cAudioManager.eMusic.MAIN_MENU).m_Clip;
		return Main.AudioManager.GetComponents<AudioSource>().Single(s => s.clip == clip);
	}

	/// <summary>A term's text in each language of the language source: [0] the key, then one per language.</summary>
	static string[] Term(string key)
	{
		return File.ReadLines(Path.Combine(cHost.FindDataFolder(), "I2Languages.csv")).Select(l => l.Split(',')).Single(f => f[0] == key);
	}

	void EnterSettings()
	{
		m_Host.Press(cButton.eButton.SETTINGS_SCREEN_ENTER);
		m_Host.Wait(1f);
		// The state is checked after the wait, so the presses that follow act on the settings
		// page.
		Assert.Equal(cGameManager.eState.SETTINGS_SCREEN, Main.GameManager.m_State);
	}

	[Fact]
	public void SettingsChangeTheGameAndAreKeptAcrossARestart()
	{
		// Column 1 is the first language's text, the language the game starts in.
		string[] on = Term("UI/General/On"), off = Term("UI/General/Off");
		EnterSettings();
		Assert.False(MenuMusic().mute);
		Assert.Equal(on[1], Label(cPage.ePage.SETTINGS_SCREEN, "Music"));

		m_Host.Press(cButton.eButton.TOGGLE_MUSIC);
		m_Host.Press(cButton.eButton.TOGGLE_SFX);
		// This machine has no haptics: their toggle is hidden.
		Assert.False(m_Host.Offers(cButton.eButton.TOGGLE_HAPTIC));
		// The quality slider, moved to its lowest.
		Assert.Contains("Quality=" + (int)cQualityManager.eQuality.HIGH, m_Host.Screen());
		// Quality starts at HIGH, shown in the screen text as its integer. Sliding to 0 lands on
		// LOW, and after Restart the slider reads (int)LOW.
		m_Host.Command("slide Quality 0");

		Assert.True(MenuMusic().mute);
		Assert.Equal(off[1], Label(cPage.ePage.SETTINGS_SCREEN, "Music"));
		Assert.Equal(off[1], Label(cPage.ePage.SETTINGS_SCREEN, "Sounds"));
		Assert.Equal(cQualityManager.eQuality.LOW, Main.QualityManager.GetQualityLevel());

		m_Host.Press(cButton.eButton.CREDITS_SCREEN_ENTER);
		m_Host.Wait(1f);
		// The credits version label joins the application version and the value GetP4Version
		// returns with " - ".
		Assert.Equal(Application.version + " - " + Main.FatApp.GetP4Version(), Label(cPage.ePage.CREDITS_SCREEN, "Version"));

		Restart();
		// The title's music starts unheard.
		Assert.True(MenuMusic().mute);
		// The disabled-sounds choice is read back from the player save after the restart.
		Assert.True(Main.SaveDataPlayer.GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_DISBLED_SFX));
		Assert.Equal(cQualityManager.eQuality.LOW, Main.QualityManager.GetQualityLevel());
		// The default of -1 makes a missing quality key fail instead of matching a level.
		Assert.Equal((int)cQualityManager.eQuality.LOW, PlayerPrefs.GetInt(cGlobalData.PREF_KEY_QUALITY_LEVEL, -1));
		EnterSettings();
		Assert.Equal((int)cQualityManager.eQuality.LOW, Main.UIManager.TryGetPage(cPage.ePage.SETTINGS_SCREEN).GetComponentInChildren<Slider>().value);
		Assert.Equal(off[1], Label(cPage.ePage.SETTINGS_SCREEN, "Music"));
		Assert.Equal(off[1], Label(cPage.ePage.SETTINGS_SCREEN, "Sounds"));

		// And back on.
		m_Host.Press(cButton.eButton.TOGGLE_MUSIC);
		Assert.False(MenuMusic().mute);
		Assert.Equal(on[1], Label(cPage.ePage.SETTINGS_SCREEN, "Music"));
	}

	[Fact]
	public void ChoosingALanguageChangesTheLabelsToItsTerms()
	{
		string[] on = Term("UI/General/On");
		Assert.Equal("en", LocalizationManager.CurrentLanguageCode);
		EnterSettings();
		m_Host.Press(cButton.eButton.LANGUAGE_SELECT_ENTER);
		m_Host.Wait(1f);
		Assert.Equal(on[1], Label(cPage.ePage.SETTINGS_SCREEN, "Music"));

		int localized = 0;
		// The handler is attached only around the presses. The finally block removes it even when
		// an assert fails, so the static event keeps no handler from this test.
		LocalizationManager.OnLocalizeCallback count = () => localized++;
		LocalizationManager.OnLocalizeEvent += count;
		try
		{
			Assert.True(m_Host.Press("fr"));
			// The chosen language again changes nothing.
			Assert.True(m_Host.Press("fr"));
		}
		finally
		{
			LocalizationManager.OnLocalizeEvent -= count;
		}

		Assert.Equal("fr", LocalizationManager.CurrentLanguageCode);
		// Two presses of the same language raise the localize event only once: choosing the
		// current language again does nothing.
		Assert.Equal(1, localized);
		// The labels now show column 2's text, the language just chosen.
		Assert.Equal(on[2], Label(cPage.ePage.SETTINGS_SCREEN, "Music"));
		Assert.Equal(on[2], Label(cPage.ePage.SETTINGS_SCREEN, "Sounds"));

		Restart();
		// The chosen language is still current after a restart.
		Assert.Equal("fr", LocalizationManager.CurrentLanguageCode);
		EnterSettings();
		Assert.Equal(on[2], Label(cPage.ePage.SETTINGS_SCREEN, "Music"));
	}

	[Fact]
	public void EveryTermTheScriptsNameHasATextInEveryLanguage()
	{
		// The first line is the header, and its first field is the key column, which is skipped.
		foreach (string header in File.ReadLines(Path.Combine(cHost.FindDataFolder(), "I2Languages.csv")).First().Split(',').Skip(1))
		{
			// The code is the text between '[' and the final ']', e.g. "French [fr]" gives "fr".
			// With no '[' present, IndexOf gives -1 and the whole header is used, less a trailing
			// ']'.
			LocalizationManager.CurrentLanguageCode = header.Substring(header.IndexOf('[') + 1).TrimEnd(']');
			// Every public static property on ScriptLocalization and on its nested types must give
			// non-empty text. The failure message names the language header and the term.
			foreach (Type terms in typeof(ScriptLocalization).GetNestedTypes().Append(typeof(ScriptLocalization)))
				foreach (PropertyInfo term in terms.GetProperties(BindingFlags.Public | BindingFlags.Static))
					Assert.False(string.IsNullOrEmpty((string)term.GetValue(null)), header + ": " + terms.Name + "." + term.Name);
		}
	}
}
