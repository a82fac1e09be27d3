/*
 * Checks the menu scenes from the outside: each test sets saved preferences or GameManager state,
 * loads a scene through the GameTest helpers, clicks a labelled control or injects input, and then
 * asserts which scene became active. It also checks the labels and text the scene shows, the ad
 * binding calls it made and the music object. State is always set before the Load call whose scene
 * is expected to reflect it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void HomeLabelsPlayInTheLanguageAndOpensItsScreens()
	{
		PlayerPrefs.SetInt("Language", 1);
		Load("Home");
		// Loading Home is expected to ask the ad binding to cache ads, with no click needed.
		Assert.Contains("CacheAds", AdBuddizBinding.Calls);
		// Language 1 labels the play button "Jogar"; after switching to language 2 the same button
		// is found as "Play", at 24.
		Click("Jogar");
		Assert.Equal("SelectLv", Application.loadedLevelName);
		PlayerPrefs.SetInt("Language", 2);
		Load("Home");
		Click("Shop");
		Assert.Equal("Shop", Application.loadedLevelName);
		Load("Home");
		Click("Configurations");
		Assert.Equal("Language", Application.loadedLevelName);
		Load("Home");
		Click("Play");
		Assert.Equal("SelectLv", Application.loadedLevelName);
	}

	[Fact]
	public void LevelSelectShowsScoresAndOpensOnlyUnlockedLevels()
	{
		GameManager.SaveLevel(2, 2);
		Load("SelectLv");
		int level2 = Engine.drawn.FindIndex(drawing => drawing.label == "2");
		// The drawing immediately before the level "2" button must be labelled "score2".
		Assert.Equal("score2", Engine.drawn[level2 - 1].label);
		// Level 3 was never saved, so it gets no numbered button, and locked levels are drawn as
		// "SelectLevelBlocked" instead.
		Assert.DoesNotContain(Engine.drawn, drawing => drawing.label == "3");
		Rect locked = Engine.drawn.First(drawing => drawing.label == "SelectLevelBlocked").rect;
		// Clicks 5 units inside the locked rectangle's corner and runs one frame; the scene must
		// not change.
		Engine.click = new Vector2(locked.x + 5, locked.y + 5);
		Engine.Frame();
		Assert.Equal("SelectLv", Application.loadedLevelName);
		Click("2");
		Assert.Equal("Level2", Application.loadedLevelName);
		Assert.Equal(2, GameManager.GetCurrentLevel());
		Load("SelectLv");
		Click("1");
		// Level 1 goes to the StartLevel story scene rather than straight to Level1.
		Assert.Equal("StartLevel", Application.loadedLevelName);
	}

	[Fact]
	public void StoryIsToldInTheSavedLanguageAndPlayStartsLevelOne()
	{
		PlayerPrefs.SetInt("Language", 1);
		Load("StartLevel");
		Assert.StartsWith("Os macacos", Text("Text"));
		PlayerPrefs.SetInt("Language", 2);
		Load("StartLevel");
		Assert.StartsWith("The monkeys", Text("Text"));
		GameManager.isPaused = true;
		GameManager.SetCurrentLevel(5);
		Click("Play");
		Assert.False(GameManager.isPaused);
		// Play clears the pause flag and resets the current level to 1 even though 5 was set.
		Assert.Equal(1, GameManager.GetCurrentLevel());
		Assert.Equal("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void LevelCompleteShowsTheResultAndMovesOn()
	{
		GameManager.lastLevelEggs = 2;
		GameManager.lastLevelCookies = 5;
		GameManager.SetCurrentLevel(7);
		GameManager.language = 1;
		Load("LevelFeedback");
		Assert.True(GameObject.Find("egg2").GetComponent<SpriteRenderer>().enabled);
		// With 2 eggs, egg2 is shown and egg3 hidden.
		Assert.False(GameObject.Find("egg3").GetComponent<SpriteRenderer>().enabled);
		Assert.Equal("5", Text("cookiesNumberText"));
		// The level number is padded to two digits: 7 shows as "07".
		Assert.Equal("07", Text("LevelNumberText"));
		Assert.Equal("Nível Completo", Text("LevelText") + " " + Text("CompletedText"));
		Click("Next");
		// Next loads the current level plus one: 7 leads to Level8.
		Assert.Equal("Level8", Application.loadedLevelName);
		GameManager.language = 2;
		Load("LevelFeedback");
		Assert.Equal("Level Completed", Text("LevelText") + " " + Text("CompletedText"));
		Click("SelectLevel");
		Assert.Equal("SelectLv", Application.loadedLevelName);
	}

	[Fact]
	public void GameOverShowsOneAdAndOffersTheWayBack()
	{
		Load("GameOverLevel");
		// Exactly one ad call is expected, either a plain ad or a rewarded video.
		Assert.Single(AdBuddizBinding.Calls, call => call == "ShowAd" || call == "RewardedVideo.Show");
		Hold(KeyCode.Escape, 1);
		Assert.Equal("SelectLv", Application.loadedLevelName);
		Load("GameOverLevel");
		Click("Home");
		Assert.Equal("Home", Application.loadedLevelName);
		GameManager.SetCurrentLevel(4);
		Load("GameOverLevel");
		Click("Refresh");
		// Refresh reloads the current level, so 4 gives Level4.
		Assert.Equal("Level4", Application.loadedLevelName);
	}

	[Fact]
	public void MusicStartsMutedAndOneMusicObjectFollowsTheScenes()
	{
		Load("Home");
		AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();
		// With no saved Music preference, music starts muted.
		Assert.True(music.mute);
		Click("MusicButtonOff");
		Assert.False(music.mute);
		Assert.True(music.isPlaying);
		Assert.Equal("homeMusic", music.clip.name);
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));
		Load("Level1");
		// The same AudioSource survives into Level1, and only one active object is named Music.
		Assert.Same(music, Engine.Active().Single(shown => shown.name == "Music").GetComponent<AudioSource>());
		Assert.Equal("gameMusic", music.clip.name);
		Click("MusicButtonOn");
		Assert.True(music.mute);
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
	}
}
