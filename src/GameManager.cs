/*
 * Holds game-wide state in static fields and persists it through PlayerPrefs, so scenes read the
 * same values without holding a reference. Each level n owns the key "Level"+n: the key's presence
 * marks the level unlocked, and its value is the best egg count. Hat ownership uses "Hat"+id keys,
 * and the selected hat uses "CurrentHat". prices and sprites stay null until LoadCookies and
 * LoadSprites have run.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	public static int currentCookies;
	public static int lastLevelCookies;
	public static int lastLevelEggs;
	public static int totalLevels = 15;
	public static bool musicOn = true;
	private static int currentLevel = 1;
	public static Object[] sprites;
	public static int[] prices;		
	public static bool isPaused;
	public static int language;	
	
	public static void SaveLanguage()
	{
		PlayerPrefs.SetInt("Language", language);
	}
	
	public static void LoadLanguage()
	{
		if(PlayerPrefs.HasKey("Language"))
			language = PlayerPrefs.GetInt("Language");
		else
			language = 2;
	}
	
	public static void SaveMusicState()
	{
		if(musicOn)
		{
			PlayerPrefs.SetInt("Music", 1);	
		}
		else
		{
			PlayerPrefs.SetInt("Music", 0);	
		}
	}
	
	public static void LoadMusicState()
	{
		// A missing key reads as 0, so music stays off until SaveMusicState has stored 1.
		if(PlayerPrefs.GetInt("Music") == 1)
		{
			musicOn = true;
		}
		else
		{
			musicOn = false;
		}
	}
    
    public static void UnlockLevel(int numberLevel)
    {
		if(numberLevel <= totalLevels && !isUnlocked(numberLevel))
		{
        	// Writing 0 creates the key, which is all isUnlocked checks, and an already unlocked
        	// level keeps its egg count.
        	PlayerPrefs.SetInt("Level" + numberLevel, 0);
		}
    }
	
	public static int GetLevelEggsNumber(int numberLevel)
	{
		if(PlayerPrefs.HasKey("Level" + numberLevel))
		{
        	return PlayerPrefs.GetInt("Level" + numberLevel);	
		}
		return 0;
	}
	
	public static void SaveLevel(int numberLevel, int easterEggs)
	{
		// Keeps only the best result: with 2 stored, a new 3 writes 3, while a new 1 leaves 2.
		if(numberLevel <= totalLevels && GetLevelEggsNumber(numberLevel) < easterEggs)
		{
			PlayerPrefs.SetInt("Level" + numberLevel, easterEggs);			
		}
	}
	
	public static bool isUnlocked(int numberLevel)
	{
		if(numberLevel == 1)
			return true;
		return PlayerPrefs.HasKey("Level" + numberLevel);
	}
	
    public static void SetCurrentLevel(int levelToSet)
    {
        currentLevel = levelToSet;
    }
    
    public static int GetCurrentLevel()
    {
        return currentLevel;
    }
    
    public static void Reset()
    {
        Application.LoadLevel("Level" + currentLevel);
    }
	
	public static void SaveCurrentCookies()
	{
		PlayerPrefs.SetInt("Cookies", currentCookies);
	}
	
	public static void LoadCookies()
	{
		currentCookies = PlayerPrefs.GetInt("Cookies");		
		// Twenty prices indexed by hat ID; hat 0 costs 0, and IsPurchased treats it as owned.
		prices = new int[] {0,50,75,50,60,70,60,60,50,80,50,50,55,50,55,75, 45, 50, 60, 60};
	}
	
	public static void LoadSprites()
	{
		sprites = Resources.LoadAll("hats", typeof(Sprite));
	}
	
	public static Sprite GetHatSprite(int hatID)
	{
		return sprites[hatID] as Sprite;
	}
	
	public static void SaveCurrentHat(int hatID)
	{
		PlayerPrefs.SetInt("CurrentHat", hatID);
	}
	
	public static void SavePurchasedHat(int hatID)
	{
		PlayerPrefs.SetInt("Hat" + hatID, 1);
	}
	
	public static bool IsPurchased(int hatID)
	{
		if(hatID == 0)
			return true;
		return PlayerPrefs.HasKey("Hat" + hatID);
	}
	
	public static int GetCurrentHat()
	{
		if(PlayerPrefs.HasKey("CurrentHat"))
			return PlayerPrefs.GetInt("CurrentHat");
		return 0;
	}
}
