/*
 * Finds the game manager object on Start; the LevelComplete coroutine plays that object's audio
 * source, waits a quarter second, then requests the next scene index by message.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class LevelManagerOLD : MonoBehaviour
{
    public GameObject myGameManager;
    public int myLevelNumber;
    
    public virtual void Start()
    {
        myGameManager = GameObject.Find("GameManager");
    }
    
    public virtual IEnumerator LevelComplete()
    {
        ((AudioSource) myGameManager.GetComponent(typeof(AudioSource))).Play();
        yield return new WaitForSeconds(0.25f);
        myGameManager.SendMessage("LoadNextLevel", myLevelNumber + 1);
    }
}
