/*
 * Keeps its game object alive across scene loads, records the platform and current screen
 * resolution on wake, and loads a requested scene by index while saving that index to player
 * prefs, with 11 wrapping back to scene 0.
 */
using System;
using UnityEngine;

[Serializable]
public class GameManagerOLD : MonoBehaviour
{
    public RuntimePlatform Platform;
    public string myResolution;

    public virtual void Awake()
    {
        UnityEngine.Object.DontDestroyOnLoad(this.transform.gameObject);
        Platform = Application.platform;
        myResolution = Screen.currentResolution.ToString();
    }
    
    public virtual void LoadNextLevel(int LevelToLoad)
    {
        if(LevelToLoad == 11)
        {
            Application.LoadLevel(0);
            PlayerPrefs.SetInt("SavedLevel", 0);
        }
        else
        {
            Application.LoadLevel(LevelToLoad);
            PlayerPrefs.SetInt("SavedLevel", LevelToLoad);    
        }
        
    }
}
