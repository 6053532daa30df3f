/*
 * Controls a single level. Start finds the game manager, player manager and level label by object
 * name, reads this level's "used,killed,time" targets and shows the scene name. While the level
 * runs, Update keeps the elapsed-time text current. LevelComplete freezes the timer, scores
 * instances used, instances killed and time, and tells the GUI manager. LevelSave then adds this
 * level's counts and time to the game manager's totals, keeps the score only if it beats the
 * stored one, and asks for the next level. The other public methods forward menu and reload
 * requests to the game manager by SendMessage.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelManager : MonoBehaviour
{
    public GameManager myGameManager;
    public PlayerManager myPlayerManager;
    public int myLevelNumber;
    public string myLevelText;
    public UILabel myLevelLabel;
    /// <summary>
    /// Time.time when Start ran; playTime is measured from here.
    /// </summary>
    public float startTime;
    /// <summary>
    /// Seconds since startTime, set by ConvertTime; it stops changing once LevelCompleted is true,
    /// and that final value feeds the score and the game manager's total time.
    /// </summary>
    public float playTime;
    public string displayTime;
    private int minutes;
    private int seconds;
    private int fraction;
    public bool LevelCompleted;
    public int UsedCriteria;
    public int KilledCriteria;
    public int TimeCriteria;
    public string TimeCriteriaString;
    public int TotalLevelScore;
    public int TimeScore;
    public int UsedScore;
    public int KilledScore;
    public bool hardScore;
    public bool expertScore;
    public int CriteriaMinutes;
    public int CriteriaSeconds;
    public string LevelGrade;
    public int currentScore;

    public virtual void Awake()
    {
    }
    
    public virtual void Start()
    {
        myGameManager = (GameManager) GameObject.Find("GameManager").transform.GetComponent(typeof(GameManager));
        myPlayerManager = (PlayerManager) GameObject.Find("PlayerManager").transform.GetComponent(typeof(PlayerManager));
        myLevelLabel = (UILabel) GameObject.Find("LevelLabel").transform.GetComponent(typeof(UILabel));
        myLevelNumber = Application.loadedLevel;
        startTime = Time.time;
        // Criteria are stored one string per level with a 0-based index, so scene index 1 reads
        // entry 0; the scene index must be at least 1 and the entry needs three comma-separated
        // integers, or int.Parse throws.
        string[] criteriaParts = myGameManager.LevelCriteria[myLevelNumber - 1].Split(new char[] { "," [0]});
        UsedCriteria = int.Parse(criteriaParts[0]);
        KilledCriteria = int.Parse(criteriaParts[1]);
        TimeCriteria = int.Parse(criteriaParts[2]);
        // TimeCriteria / 60 is already integer division, so flooring leaves it unchanged; a target
        // of 150 gives 2 minutes and 30 seconds, shown as "02:30".
        CriteriaMinutes = Mathf.FloorToInt(TimeCriteria / 60);
        CriteriaSeconds = Mathf.FloorToInt(TimeCriteria - CriteriaMinutes * 60);
        TimeCriteriaString = string.Format("{0:00}:{1:00}", CriteriaMinutes, CriteriaSeconds);
        // Scene names and stored grades are indexed by the scene index itself, unlike the criteria
        // list, which is offset by one.
        myLevelText = ((ReadSceneNames) myGameManager.transform.GetComponent(typeof(ReadSceneNames))).scenes[myLevelNumber];
        myLevelLabel.text = myLevelText;
        // The best score stored so far for this level; LevelSave only overwrites it with a higher
        // one.
        currentScore = myGameManager.LevelGrades[myLevelNumber];
    }
    
    public virtual void Update()
    {
        // Once LevelCompleted is set, Update stops calling ConvertTime, so the time and hundredths
        // display set by LevelComplete stay fixed.
        if(!LevelCompleted && Time.time > playTime + 1)
        {
            ConvertTime();
        }
    }
    
    public virtual void LevelSave()
    {
        // Running totals across levels: the player manager's counts for this level are added,
        // never replaced.
        myGameManager.TotalInstances += myPlayerManager.TotalInstances;
        myGameManager.TotalKilled += myPlayerManager.killedInstances;
        myGameManager.TotalTime += playTime;
        // A strictly higher score is needed, so replaying for an equal score leaves the stored
        // grade alone.
        if(TotalLevelScore > currentScore)
        {
            myGameManager.LevelGrades[myLevelNumber] = TotalLevelScore;
        }
        // The target is always this scene index plus one; the game manager decides what that index
        // loads.
        myGameManager.SendMessage("LoadNextLevel", myLevelNumber + 1);
    }
    
    public virtual void LevelComplete()
    {
        myPlayerManager.SendMessage("CollectAllInstances");
        // LevelCompleted must be set before ConvertTime so the final time includes hundredths and
        // Update stops overwriting playTime.
        LevelCompleted = true;
        ConvertTime();
        // Scoring reads playTime, so it has to run after ConvertTime; the GUI manager is told last
        // so it can show the finished score.
        calcLevelScore();
        ((GUIManager) FindObjectOfType(typeof(GUIManager))).SendMessage("LevelComplete");
    }
    
    public virtual void ReloadLevel()
    {
        myGameManager.SendMessage("ReloadLevel", myLevelNumber);
    }
    
    public virtual void LoadMenu()
    {
        myGameManager.SendMessage("LoadMainMenu");
    }
    
    public virtual void LoadLevelSelect()
    {
        myGameManager.SendMessage("LoadLevelSelect");
    }
    
    public virtual void ConvertTime()
    {
        playTime = Time.time - startTime;
        // Example: playTime 125.37 gives 2 minutes, 5 seconds and fraction 37, shown as "02:05"
        // while playing and "02:05:37" once complete.
        minutes = Mathf.FloorToInt(playTime / 60);
        seconds = Mathf.FloorToInt(playTime - minutes * 60);
        fraction = ((int)(playTime * 100)) % 100;
        if(LevelCompleted == false)
        {
            displayTime = string.Format("{0:00}:{1:00}", minutes, seconds);
        }
        else
        {
            displayTime = string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, fraction);
        }
    }
    
    /// <summary>
    /// In each group of ifs the tests go from loosest to tightest, so the last one that matches
    /// sets the score. Scores are never reset here, so when nothing in a group matches, the field
    /// keeps its earlier value, which is 0 on a fresh component.
    /// </summary>
    public virtual void calcLevelScore()
    {
        // Pieces used: 20 at or under the target, then one point less per extra piece. Target 10
        // with 13 used gives 17; 20 or more over matches nothing.
        if(myPlayerManager.TotalInstances <= UsedCriteria + 19)
        {
            UsedScore = 1;
        }
        if(myPlayerManager.TotalInstances <= UsedCriteria + 18)
        {
            UsedScore = 2;
        }
        if(myPlayerManager.TotalInstances <= UsedCriteria + 17)
        {
            UsedScore = 3;
        }
        if(myPlayerManager.TotalInstances <= UsedCriteria + 16)
        {
            UsedScore = 4;
        }
        if(myPlayerManager.TotalInstances <= UsedCriteria + 15)
        {
            UsedScore = 5;
        }
        if(myPlayerManager.TotalInstances <= UsedCriteria + 14)
        {
            UsedScore = 6;
        }
        if(myPlayerManager.TotalInstances <= UsedCriteria + 13)
        {
            UsedScore = 7;
        }
        if(myPlayerManager.TotalInstances <= UsedCriteria + 12)
        {
            UsedScore = 8;
        }
        if(myPlayerManager.TotalInstances <= UsedCriteria + 11)
        {
            UsedScore = 9;
        }
        if(myPlayerManager.TotalInstances <= UsedCriteria + 10)
        {
            UsedScore = 10;
        }
        if(myPlayerManager.TotalInstances <= UsedCriteria + 9)
        {
            UsedScore = 11;
        }
        if(myPlayerManager.TotalInstances <= UsedCriteria + 8)
        {
            UsedScore = 12;
        }
        if(myPlayerManager.TotalInstances <= UsedCriteria + 7)
        {
            UsedScore = 13;
        }
        if(myPlayerManager.TotalInstances <= UsedCriteria + 6)
        {
            UsedScore = 14;
        }
        if(myPlayerManager.TotalInstances <= UsedCriteria + 5)
        {
            UsedScore = 15;
        }
        if(myPlayerManager.TotalInstances <= UsedCriteria + 4)
        {
            UsedScore = 16;
        }
        if(myPlayerManager.TotalInstances <= UsedCriteria + 3)
        {
            UsedScore = 17;
        }
        if(myPlayerManager.TotalInstances <= UsedCriteria + 2)
        {
            UsedScore = 18;
        }
        if(myPlayerManager.TotalInstances <= UsedCriteria + 1)
        {
            UsedScore = 19;
        }
        if(myPlayerManager.TotalInstances <= UsedCriteria)
        {
            UsedScore = 20;
        }
        // Pieces lost: 10 at or under the target, 5 when one over, 1 when two over; more than two
        // over matches nothing.
        if(myPlayerManager.killedInstances <= KilledCriteria + 2)
        {
            KilledScore = 1;
        }
        if(myPlayerManager.killedInstances <= KilledCriteria + 1)
        {
            KilledScore = 5;
        }
        if(myPlayerManager.killedInstances <= KilledCriteria)
        {
            KilledScore = 10;
        }
        // Time: 1 point under target+120 s, then one more per 10 s down to +40 (9), per 5 s down
        // to +5 (16), and per second down to +2 (19); 20 at or under the target. With target 90, a
        // time of 97.5 is under 100 but not under 95, which gives 15.
        if(playTime < TimeCriteria + 120)
        {
            TimeScore = 1;
        }
        if(playTime < TimeCriteria + 110)
        {
            TimeScore = 2;
        }
        if(playTime < TimeCriteria + 100)
        {
            TimeScore = 3;
        }
        if(playTime < TimeCriteria + 90)
        {
            TimeScore = 4;
        }
        if(playTime < TimeCriteria + 80)
        {
            TimeScore = 5;
        }
        if(playTime < TimeCriteria + 70)
        {
            TimeScore = 6;
        }
        if(playTime < TimeCriteria + 60)
        {
            TimeScore = 7;
        }
        if(playTime < TimeCriteria + 50)
        {
            TimeScore = 8;
        }
        if(playTime < TimeCriteria + 40)
        {
            TimeScore = 9;
        }
        if(playTime < TimeCriteria + 35)
        {
            TimeScore = 10;
        }
        if(playTime < TimeCriteria + 30)
        {
            TimeScore = 11;
        }
        if(playTime < TimeCriteria + 25)
        {
            TimeScore = 12;
        }
        if(playTime < TimeCriteria + 20)
        {
            TimeScore = 13;
        }
        if(playTime < TimeCriteria + 15)
        {
            TimeScore = 14;
        }
        if(playTime < TimeCriteria + 10)
        {
            TimeScore = 15;
        }
        if(playTime < TimeCriteria + 5)
        {
            TimeScore = 16;
        }
        if(playTime < TimeCriteria + 4)
        {
            TimeScore = 17;
        }
        if(playTime < TimeCriteria + 3)
        {
            TimeScore = 18;
        }
        if(playTime < TimeCriteria + 2)
        {
            TimeScore = 19;
        }
        if(playTime <= TimeCriteria)
        {
            TimeScore = 20;
        }
        // These flags only ever become true and are not part of TotalLevelScore.
        if(myGameManager.hardMode == 1)
        {
            hardScore = true;
        }
        if(myGameManager.expertMode == 1)
        {
            expertScore = true;
        }
        // The three parts sum to at most 20+10+20, so the total always lies between 50 and 100;
        // for example 17+5+15 gives 87.
        TotalLevelScore = 50 + UsedScore + KilledScore + TimeScore;
        // The bands do not overlap and cover every total from 50 to 100; 50, 60 and 70 exactly get
        // plain E, D and C. The 87 from the example above falls in B+.
        if(TotalLevelScore == 50)
        {
            LevelGrade = "E";
        }
        if(TotalLevelScore > 50 && TotalLevelScore < 55)
        {
            LevelGrade = "E+";
        }
        if(TotalLevelScore >= 55 && TotalLevelScore < 60)
        {
            LevelGrade = "D-";
        }
        if(TotalLevelScore == 60)
        {
            LevelGrade = "D";
        }
        if(TotalLevelScore > 60 && TotalLevelScore < 65)
        {
            LevelGrade = "D+";
        }
        if(TotalLevelScore >= 65 && TotalLevelScore < 70)
        {
            LevelGrade = "C-";
        }
        if(TotalLevelScore == 70)
        {
            LevelGrade = "C";
        }
        if(TotalLevelScore > 70 && TotalLevelScore < 75)
        {
            LevelGrade = "C+";
        }
        if(TotalLevelScore >= 75 && TotalLevelScore < 80)
        {
            LevelGrade = "B-";
        }
        if(TotalLevelScore >= 80 && TotalLevelScore < 85)
        {
            LevelGrade = "B";
        }
        if(TotalLevelScore >= 85 && TotalLevelScore < 90)
        {
            LevelGrade = "B+";
        }
        if(TotalLevelScore >= 90 && TotalLevelScore < 95)
        {
            LevelGrade = "A-";
        }
        if(TotalLevelScore >= 95 && TotalLevelScore < 100)
        {
            LevelGrade = "A";
        }
        if(TotalLevelScore == 100)
        {
            LevelGrade = "A+";
        }
        
    }
}
