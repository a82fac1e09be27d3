/*
 * Checks GameManager's saved progress directly: level unlocking and best egg counts, cookies, hat
 * purchases and selection, music state and language. Values are saved, overwritten in memory, then
 * loaded back to prove they persisted.
 */
using UnityEngine;
using Xunit;

public class ProgressTests : GameTest
{
	[Fact]
	public void LevelsUnlockAndKeepTheirBestEggCount()
	{
		// By default only level 1 is unlocked, and an unsaved level reports 0 eggs.
		Assert.True(GameManager.isUnlocked(1));
		Assert.False(GameManager.isUnlocked(2));
		Assert.Equal(0, GameManager.GetLevelEggsNumber(2));
		GameManager.UnlockLevel(2);
		Assert.True(GameManager.isUnlocked(2));
		GameManager.SaveLevel(2, 3);
		GameManager.SaveLevel(2, 1);
		GameManager.UnlockLevel(2);
		// A lower later score does not replace a higher one, and unlocking again keeps it: 3 then
		// 1 leaves 3.
		Assert.Equal(3, GameManager.GetLevelEggsNumber(2));
		GameManager.UnlockLevel(GameManager.totalLevels + 1);
		// Unlocking past the last level has no effect.
		Assert.False(GameManager.isUnlocked(GameManager.totalLevels + 1));
	}

	[Fact]
	public void CookiesHatsMusicAndLanguageAreSaved()
	{
		GameManager.LoadMusicState();
		GameManager.LoadLanguage();
		Assert.False(GameManager.musicOn);
		// Defaults before any save: music off, language 2.
		Assert.Equal(2, GameManager.language);

		GameManager.currentCookies = 42;
		GameManager.SaveCurrentCookies();
		GameManager.currentCookies = 0;
		GameManager.LoadCookies();
		Assert.Equal(42, GameManager.currentCookies);
		Assert.Equal(20, GameManager.prices.Length);

		// Hat 0 is owned from the start.
		Assert.True(GameManager.IsPurchased(0));
		Assert.False(GameManager.IsPurchased(5));
		Assert.Equal(0, GameManager.GetCurrentHat());
		GameManager.SavePurchasedHat(5);
		GameManager.SaveCurrentHat(5);
		Assert.True(GameManager.IsPurchased(5));
		GameManager.LoadSprites();
		// Sprites must be loaded first; hat 5 maps to the sprite named "hat05".
		Assert.Equal("hat05", GameManager.GetHatSprite(GameManager.GetCurrentHat()).name);

		GameManager.musicOn = true;
		GameManager.SaveMusicState();
		GameManager.language = 1;
		GameManager.SaveLanguage();
		GameManager.LoadMusicState();
		GameManager.LoadLanguage();
		Assert.True(GameManager.musicOn);
		Assert.Equal(1, GameManager.language);
	}
}
