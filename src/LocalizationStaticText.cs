/*
 * Each time the object is enabled, looks up the localized string for key and writes it into a
 * sibling Text, or else into a sibling CraftScript's CraftName.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationStaticText : MonoBehaviour {
	public string key = string.Empty;
	Text thisText;
    CraftScript craftScript;
	void OnEnable () {
		thisText = GetComponent<Text>();
		if(thisText != null)
		{
			thisText.text = Localization.GetText(key);
		}
		else
		{
			craftScript = GetComponent<CraftScript>();
			if(craftScript != null)
			{
				craftScript.CraftName = Localization.GetText(key);
			}
		}
	}
	
}
