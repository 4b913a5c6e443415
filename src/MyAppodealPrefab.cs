/*
 * Keeps one instance alive across scenes by destroying later duplicates, and forwards application
 * focus changes to MyAppodeal.
 */
using UnityEngine;

public class MyAppodealPrefab : MonoBehaviour
{
    void Awake()
    {
        if (FindObjectsOfType<MyAppodealPrefab>().Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(this);
        }
    }

    public void OnApplicationFocus(bool focusStatus)
    {
        MyAppodeal.OnApplicationFocus(focusStatus);
    }
}
