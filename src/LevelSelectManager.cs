/*
 * Runs the level-select screen. Clicking a level stores its number, fades out the main UI, fills
 * the detail labels from that level's criteria entry (used, killed, time in seconds, difficulty)
 * and stored grade, and shows its preview. The detail panels then fade in while a coroutine adds a
 * typewriter effect to the labels one after another. LoadLevel sends the stored level number to
 * the game manager.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class LevelSelectManager : MonoBehaviour
{
    public GameManager myGameManager;
    public GameObject[] UImain;
    public GameObject[] LevelUIPanel;
    public TweenAlpha myTweenAlpha;
    public float myAlpha;
    /// <summary>
    /// Shared loop counter for the fade loops; it is a field, so each loop starts by resetting it.
    /// </summary>
    public int i;
    public string[] myCriteria;
    public UILabel LevelLabel;
    public UILabel GradeLabel;
    public UILabel UsedLabel;
    public UILabel KilledLabel;
    public UILabel TimeLabel;
    public UILabel DifficultyLabel;
    public GameObject[] myLevelLabels;
    public int minutes;
    public int seconds;
    public Texture2D[] LevelPreviews;
    public UITexture levelSprite;
    public int LevelToLoad;
    public int LevelGrade;
    public string LevelGradeLetter;

    public virtual void Start()
    {
        myGameManager = (GameManager) GameObject.Find("GameManager").transform.GetComponent(typeof(GameManager));
        myTweenAlpha = (TweenAlpha) transform.GetComponent(typeof(TweenAlpha));
    }
    
    public virtual void TurnOffUIMain()
    {
        for(i = 0; i < UImain.Length; i ++)
        {
            TweenAlpha.Begin(UImain[i] , 0.1f , 0);
        }
    }
    
    public virtual void TurnOnUIMain()
    {
        for(i = 0; i < UImain.Length; i ++)
        {
            TweenAlpha.Begin(UImain[i] , 0.1f , 1);
        }
    }
    
    public virtual void LevelClicked(int Level)
    {
        LevelToLoad = Level;
        TurnOffUIMain();
        // Level is 1-based: criteria and previews use Level-1, while GetGrade reads the grade list
        // at Level. The entry needs at least four comma-separated fields.
        myCriteria = myGameManager.LevelCriteria[Level - 1].Split(new char[] { "," [0]});
        LevelLabel.text = "LEVEL " + Level;
        UsedLabel.text = "Use: " + myCriteria[0];
        KilledLabel.text = "Kill: " + myCriteria[1];
        // The time field is whole seconds; "75" gives 1 minute, 15 seconds and "Time: 01:15".
        minutes = Mathf.FloorToInt(int.Parse(myCriteria[2]) / 60);
        seconds = Mathf.FloorToInt(int.Parse(myCriteria[2]) - minutes * 60);
        TimeLabel.text = "Time: " + string.Format("{0:00}:{1:00}", minutes, seconds);
        DifficultyLabel.text = myCriteria[3];
        // GetGrade reads LevelToLoad, so it has to be set first, as it is at the top of this
        // method.
        GetGrade();
        GradeLabel.text = LevelGradeLetter;
        levelSprite.mainTexture = LevelPreviews[Level - 1];
        StartCoroutine(TurnOnLevelUI());
    }
    
    public virtual IEnumerator TurnOnLevelUI()
    {
        for(i = 0; i < LevelUIPanel.Length; i ++)
        {
            TweenAlpha.Begin(LevelUIPanel[i] , 0.1f , 1);
        }
        // A local counter: other loops reset the field i during the waits.
        for(int j = 0; j < myLevelLabels.Length; j ++)
        {
            // Waits 0.1 s between labels so their typing effects start one after another rather
            // than together.
            myLevelLabels[j].AddComponent("TypewriterEffect");
            yield return new WaitForSeconds(0.1f);
        }
    }
    
    public virtual void TurnOffLevelUI()
    {
        for(i = 0; i < LevelUIPanel.Length; i ++)
        {
            TweenAlpha.Begin(LevelUIPanel[i] , 0.1f , 0);
        }
    }
    
    public virtual void LoadLevel()
    {
        myGameManager.SendMessage("LoadNextLevel", LevelToLoad);
    }
    
    public virtual void GetGrade()
    {
        // The stored value is the best total from LevelManager, so the letter bands below repeat
        // the ones in calcLevelScore.
        LevelGrade = myGameManager.LevelGrades[LevelToLoad];
        // Any stored value outside 50–100, such as 0, matches no band and keeps "No Data".
        LevelGradeLetter = "No Data";
        if(LevelGrade == 50)
        {
            LevelGradeLetter = "E";
        }
        if(LevelGrade > 50 && LevelGrade < 55)
        {
            LevelGradeLetter = "E+";
        }
        if(LevelGrade >= 55 && LevelGrade < 60)
        {
            LevelGradeLetter = "D-";
        }
        if(LevelGrade == 60)
        {
            LevelGradeLetter = "D";
        }
        if(LevelGrade > 60 && LevelGrade < 65)
        {
            LevelGradeLetter = "D+";
        }
        if(LevelGrade >= 65 && LevelGrade < 70)
        {
            LevelGradeLetter = "C-";
        }
        if(LevelGrade == 70)
        {
            LevelGradeLetter = "C";
        }
        if(LevelGrade > 70 && LevelGrade < 75)
        {
            LevelGradeLetter = "C+";
        }
        if(LevelGrade >= 75 && LevelGrade < 80)
        {
            LevelGradeLetter = "B-";
        }
        if(LevelGrade >= 80 && LevelGrade < 85)
        {
            LevelGradeLetter = "B";
        }
        if(LevelGrade >= 85 && LevelGrade < 90)
        {
            LevelGradeLetter = "B+";
        }
        if(LevelGrade >= 90 && LevelGrade < 95)
        {
            LevelGradeLetter = "A-";
        }
        if(LevelGrade >= 95 && LevelGrade < 100)
        {
            LevelGradeLetter = "A";
        }
        if(LevelGrade == 100)
        {
            LevelGradeLetter = "A+";
        }
        
    }
}
