/*
 * Keeps one persistent controller that carries game state across scene loads: currencies,
 * inventory, mission flags, location history, localized strings, music and ad callbacks. Start
 * must run before other code uses instance, since it creates the shared collections and the string
 * dictionary that LoadAllText reads. LoadGameScene is the route between locations; it snapshots or
 * restores missions and resets fruits by where the player came from.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine.SceneManagement;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine.Audio;

public class GameControllers : MonoBehaviour, IInterstitialAdListener, IRewardedVideoAdListener
{
	/// <summary>
	/// Set by the first Start to run; later copies destroy themselves.
	/// </summary>
	public static GameControllers instance;
	public string currentLanguage;
	private string lastScene;
	private XmlDocument currentLanguageXml;
	private Dictionary<string, string> dictionary;

	public AudioMixer masterMixer;
	private AudioSource source;

	public AudioClip[] music;
	private int currentTrack;

	public bool inTest;
	public bool Donaters;

	[Tooltip("Appodeal код")]
	public string appKey = "YOUR_APPODEAL_APP_KEY";

	public AudioClip deathMusic;
	public delegate void AwardAction(bool success);

	public string currentLocation;
	public string lastBaseLocation;
	public string currentLocationSubName;
	/// <summary>
	/// Either the extra string passed to LoadGameScene or, when none is given, the location being
	/// left.
	/// </summary>
	public string dopString;

	public Valutes valutes;
	public Inventory inventory;
	/// <summary>
	/// Copy of missions taken on entering a different location, used to reset missions when the
	/// same location is loaded again.
	/// </summary>
	public Dictionary<string, bool> saveMissions;
	public Dictionary<string, bool> missions;
	public Dictionary<string, string> dies;
	public List<Planner> planners;
	public HintsBase hints;

	/// <summary>
	/// Invoked by onRewardedVideoClosed with true only if the video reported finishing first.
	/// </summary>
	public GameControllers.AwardAction awardAction;

	private void Start()
	{
		// A second controller arriving with a reloaded scene is destroyed, so the state held by
		// the first survives.
		if (instance == null)
			instance = this;
		else
		{
			Destroy(gameObject);
			return;
		}

		valutes = new Valutes();
		source = GetComponent<AudioSource>();
		inventory = new Inventory();
		missions = new Dictionary<string, bool>();
		saveMissions = new Dictionary<string, bool>();
		planners = new List<Planner>();

		DontDestroyOnLoad(gameObject);

		if (masterMixer != null)
		{
			// Stored levels are 0 or -80, as written by SetSoundLevel and SetMusicLevel; 0 is used
			// when nothing was saved.
			masterMixer.SetFloat("SoundEfx", PlayerPrefs.GetInt("sound", 0));
			masterMixer.SetFloat("MusicEfx", PlayerPrefs.GetInt("music", 0));
		}

		Appodeal.disableLocationPermissionCheck();
		Appodeal.initialize(appKey, Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO);
		Appodeal.setInterstitialCallbacks(this);
		Appodeal.setRewardedVideoCallbacks(this);
		Appodeal.setAutoCache(Appodeal.REWARDED_VIDEO, true);
		Appodeal.setAutoCache(Appodeal.INTERSTITIAL, true);

		ChartboostSDK.Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
		ChartboostSDK.Chartboost.didDismissInterstitial += didDismissInterstitial;
		ChartboostSDK.Chartboost.didCloseInterstitial += didCloseInterstitial;
		ChartboostSDK.Chartboost.didClickInterstitial += didClickInterstitial;
		ChartboostSDK.Chartboost.didCacheInterstitial += didCacheInterstitial;
		ChartboostSDK.Chartboost.shouldDisplayInterstitial += shouldDisplayInterstitial;
		ChartboostSDK.Chartboost.didDisplayInterstitial += didDisplayInterstitial;
		ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.GameScreen);

		// System language names outside this list fall back to English, which selects the
		// Languages/InAppEnglish resource.
		var languages = new List<string> { "Russian", "English" };
		currentLanguage = Application.systemLanguage.ToString();
		if (!languages.Contains(currentLanguage)) currentLanguage = "English";

		dies = DieBase.Load();
		hints = HintsBase.Load();
		dictionary = new Dictionary<string, string>();

		valutes.ChangeFruits(5, true);

		LoadNewLanguage();
	}

	private void LoadNewLanguage()
	{
		var resourceFile = (TextAsset)Resources.Load("Languages/InApp" + currentLanguage, typeof(TextAsset));
		currentLanguageXml = new XmlDocument();
		currentLanguageXml.LoadXml(resourceFile.text);

		dictionary.Clear();
		foreach (XmlNode node in currentLanguageXml.GetElementsByTagName("string"))
		{
			if (!dictionary.ContainsKey(node.Attributes["name"].Value))
			{
				dictionary.Add(node.Attributes["name"].Value, node.InnerText);
			}
		}
	}

	public void LoadAllText()
	{
		// Text components are matched by their GameObject name, so a UI label is localized by
		// naming it after a key.
		var texts = (Text[])FindObjectsOfType(typeof(Text));

		foreach (var item in texts)
		{
			if (dictionary.ContainsKey(item.name))
			{
				string currentText = GetWordOfCurrentLanguage(item.name);
				if (currentText != string.Empty)
				{
					// Each asterisk is wrapped in a red rich-text tag and each two-character
					// backslash n becomes a line break; for example "Name*" shows a red asterisk.
					item.text = currentText.Replace("*", "<color=#ff0000ff>*</color>").Replace("\\n", "\n");
				}
			}
		}
	}

	public string GetWordOfCurrentLanguage(string key)
	{
		return dictionary.ContainsKey(key) ? dictionary[key] : string.Empty;
	}

	public void ToInAppSceneLoad()
	{
		lastScene = SceneManager.GetActiveScene().name;
		Donaters = false;
		SceneManager.LoadScene("InAppScene");
	}

	public void ToDonaterInAppSceneLoad()
	{
		lastScene = SceneManager.GetActiveScene().name;
		Donaters = true;
		SceneManager.LoadScene("InAppScene");
	}

	public void ToLastScene()
	{
		SceneManager.LoadScene(lastScene);
	}

	public void AddMission(string mission, bool type = false)
	{
		if (!missions.ContainsKey(mission))
			missions.Add(mission, type);
		else
			Debug.Log("Already exist");
	}

	public void RemoveMission(string mission)
	{
		if (missions.ContainsKey(mission))
			missions.Remove(mission);
		else
			Debug.Log("Not exist");
	}

	private void Update()
	{
		// When the current clip ends, including the death clip, the next track starts, wrapping to
		// 0; with 3 tracks, index 2 is followed by 0. The first advance after launch plays index
		// 1, since currentTrack starts at 0.
		if (music.Length > 0 && !source.isPlaying)
		{
			currentTrack++;

			if (currentTrack >= music.Length)
				currentTrack = 0;

			source.clip = music[currentTrack];

			source.Play();
		}
	}

	public void PlayMusic(bool death)
	{
		source.clip = death ? deathMusic : music[currentTrack];
		source.Play();
	}

	public void LoadGameScene(string sceneName, string subname = "", string dopsString = "")
	{
		// Reloading the same location and sub-name restores missions from the snapshot; any other
		// destination first takes a new snapshot. Both paths copy entries, so later changes leave
		// the other dictionary untouched.
		if (sceneName == currentLocation && currentLocationSubName == subname)
		{
			missions = new Dictionary<string, bool>();
			foreach (var key in saveMissions.Keys)
			{
				missions.Add(key, saveMissions[key]);
			}
		}
		else
		{
			saveMissions = new Dictionary<string, bool>();
			foreach (var key in missions.Keys)
			{
				saveMissions.Add(key, missions[key]);
			}
		}

		// LoadScene finishes on a later frame, so the code below still runs with currentLocation
		// holding the location being left.
		SceneManager.LoadScene(sceneName + "Scene");

		// Entering BedRoom starts a new day: fruits set to 3, missions and inventory counts
		// cleared, and the cleared state saved as the day snapshot.
		if (sceneName == "BedRoom")
		{
			valutes.ChangeFruits(3, true);

			instance.missions.Clear();
			instance.inventory.objects.Clear();
			instance.valutes.SaveOrRestoreDay(true);
			instance.inventory.SaveOrRestoreDay(true);
		}

		switch (sceneName)
		{
			case "Classroom":
			case "Cafeteria":
				{
					// Coming from Hallway keeps the fruit count; from anywhere else it resets to
					// 5.
					if (currentLocation != "Hallway")
					{
						valutes.ChangeFruits(5, true);
					}
				}
				break;
			case "SchoolYard":
			case "Recess":
				{
					valutes.ChangeFruits(5, true);
				}
				break;
		}

		// Example: leaving Classroom for Hallway sets lastBaseLocation and dopString to Classroom;
		// returning to Classroom from Hallway keeps lastBaseLocation and fruits, and dopString
		// becomes Hallway.
		switch (currentLocation)
		{
			case "Classroom":
			case "Cafeteria":
			case "SchoolYard":
			case "Recess":
				{
					lastBaseLocation = currentLocation;
				}
				break;
		}

		if (dopsString != string.Empty)
			dopString = dopsString;
		else
			dopString = currentLocation;

		// Updated last, since every check above compares against the previous location.
		currentLocation = sceneName;
		currentLocationSubName = subname;
	}

	public void RestartScene()
	{
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}

	public void SetSoundLevel(GameObject soundTumbler)
	{
		// A stored 0 becomes -80 and anything else becomes 0; the label and the mixer then follow
		// the new value.
		int sound = PlayerPrefs.GetInt("sound", 0);
		sound = sound == 0 ? -80 : 0;

		PlayerPrefs.SetInt("sound", sound);
		PlayerPrefs.Save();

		soundTumbler.GetComponentInChildren<Text>().text = instance.GetWordOfCurrentLanguage(PlayerPrefs.GetInt("sound", 0) == -80 ? "sound_off_text" : "sound_on_text");
		masterMixer.SetFloat("SoundEfx", sound);
	}

	public void SetMusicLevel(GameObject musicTumbler)
	{
		int music = PlayerPrefs.GetInt("music", 0);
		music = music == 0 ? -80 : 0;

		PlayerPrefs.SetInt("music", music);
		PlayerPrefs.Save();

		musicTumbler.GetComponentInChildren<Text>().text = instance.GetWordOfCurrentLanguage(PlayerPrefs.GetInt("music", 0) == -80 ? "music_off_text" : "music_on_text");
		masterMixer.SetFloat("MusicEfx", music);
	}

	public void ShowAdsInter()
	{
		Appodeal.show(Appodeal.INTERSTITIAL);
	}

	public void ShowAdsVideo()
	{
		Appodeal.show(Appodeal.REWARDED_VIDEO);
	}

	public void ShowAdsChartboost()
	{
		// Falls back to Appodeal when Chartboost has nothing cached for this location.
		if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.GameScreen))
		{
			ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.GameScreen);
		}
		else
		{
			ShowAdsInter();
		}
	}

	bool shouldDisplayInterstitial(ChartboostSDK.CBLocation location)
	{
		return true;
	}

	void didDisplayInterstitial(ChartboostSDK.CBLocation location)
	{
	}

	void didCacheInterstitial(ChartboostSDK.CBLocation location)
	{
	}

	void didFailToLoadInterstitial(ChartboostSDK.CBLocation location, ChartboostSDK.CBImpressionError error)
	{
		ShowAdsInter();
	}

	void didDismissInterstitial(ChartboostSDK.CBLocation location)
	{
	}

	void didCloseInterstitial(ChartboostSDK.CBLocation location)
	{
	}

	void didClickInterstitial(ChartboostSDK.CBLocation location)
	{
	}

	public void onInterstitialLoaded() { }
	public void onInterstitialFailedToLoad() { }
	public void onInterstitialShown() { }
	public void onInterstitialClosed() { }
	public void onInterstitialClicked() { }

	public void onRewardedVideoLoaded() { }
	/// <summary>
	/// A failed rewarded video shows an interstitial instead and clears watched; awardAction is not
	/// called on this path.
	/// </summary>
	public void onRewardedVideoFailedToLoad()
	{
		Debug.Log("Error");
		ShowAdsInter();
		watched = false;
	}
	public void onRewardedVideoShown() { }
	private bool watched = false;

	public void onRewardedVideoFinished(int amount, string name)
	{
		Debug.Log("WATCHED");
		watched = true;
	}

	public void onRewardedVideoClosed()
	{
		Debug.Log("CLOSED");
		// watched is reset after reporting, so the next video starts as not watched.
		if (awardAction != null)
		{
			awardAction.Invoke(watched);
		}
		else
		{
			Debug.Log("WTF");
		}
		watched = false;
	}
}
