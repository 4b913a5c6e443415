/*
 * Reads the IslandLevel preference, clears it so the value is not reused, and loads that scene
 * asynchronously. Start runs this at once, after restoring normal time scale.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LoadBetweenLevel : MonoBehaviour {
	void Start () {
        Time.timeScale = 1.0f;
        IslandLoadScene();
	}
	
	
	public void IslandLoadScene()
	{
        switch (PlayerPrefs.GetString("IslandLevel"))
        {
            case "Island":
                PlayerPrefs.SetString("IslandLevel", string.Empty);
                SceneManager.LoadSceneAsync("Island");
                break;
            case "Menu":
                PlayerPrefs.SetString("IslandLevel", string.Empty);
                SceneManager.LoadSceneAsync("Menu");
                break;
            case "Comic":
                PlayerPrefs.SetString("IslandLevel", string.Empty);
                SceneManager.LoadSceneAsync("Comic");
                break;
            // A missing key reads as an empty string and also lands here, so any unknown value
            // leads to the menu.
            default: PlayerPrefs.SetString("IslandLevel", string.Empty);
                SceneManager.LoadSceneAsync("Menu");
                break;
        }
	}
}
