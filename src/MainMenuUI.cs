/// <summary>
/// Drives the main menu. On start it hides both warning panels, labels the play button from the
/// GameManager's saved level, and fills the stats label from GameManager totals. After a two-second
/// wait it slides the menu buttons in one after another. The enable and disable helpers and both
/// slide coroutines all count with the shared field i.
/// </summary>
[System.Serializable]
public class MainMenuUI : UnityEngine.MonoBehaviour
{
    public int SavedLevel;

    public UIButton PlayButton;

    public UILabel PlayLabel;

    public UIButton OptionsButton;

    public UIButton StatsButton;

    public UIButton HowToPlayButton;

    public UIButton LevelSelectButton;

    public UIButton[] mainUIButtons;

    public UILabel StatsLabel;

    /// <summary>
    /// Loop counter shared by TurnOffMainMenu, TurnOnMainMenu, MoveInMainMenu and MoveOutMainMenu.
    /// </summary>
    public int i;

    private int hours;

    private int minutes;

    private int seconds;

    private int fraction;

    public string displayTime;

    public UnityEngine.GameObject ExpertWarning;

    public UnityEngine.GameObject DeleteWarning;

    public bool expertMode;

    public TweenPosition myTweenPosition;

    public UnityEngine.GameObject[] MainButtons;

    public UnityEngine.GameObject[] MainLabels;

    public GameManager myGameManager;

    public MainMenuUI()
    {
    }

    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine, which is what lets it wait before the menu
    /// slides in.
    /// </summary>
    public virtual System.Collections.IEnumerator Start()
    {
        ExpertWarning.SetActive(false);
        DeleteWarning.SetActive(false);
        myGameManager = (GameManager)UnityEngine.GameObject.Find("GameManager").transform.GetComponent(typeof(GameManager));
        
        // A saved level of 0 means no progress yet; PlayButton reads the resulting "CONTINUE" or
        // "NEW GAME" text back to pick its question.
        if (myGameManager.SavedLevel == 0)
        {
            PlayLabel.text = "NEW GAME";
        }
        else
        {
            PlayLabel.text = "CONTINUE";
        }
        
        // Needs myGameManager, so it must come after the lookup above.
        LoadStats();
        yield return new UnityEngine.WaitForSeconds(2);
        StartCoroutine(MoveInMainMenu());
    }

    public virtual void TurnOffMainMenu()
    {
        i = 0;
        
        for (; i < mainUIButtons.Length; i++)
        {
            mainUIButtons[i].isEnabled = false;
        }
    }

    public virtual void TurnOnMainMenu()
    {
        i = 0;
        
        for (; i < mainUIButtons.Length; i++)
        {
            mainUIButtons[i].isEnabled = true;
        }
    }

    public virtual void LoadStats()
    {
        ConvertTime();
        // The GameManager keeps expert mode as a number, and only the value 1 counts as on.
        if (myGameManager.expertMode == 1) 
        {
            expertMode = true;
        }  
        else
        {
            expertMode = false;
        }
        
        // The [ADFF2F] and [-] pairs are NGUI color tags that draw each value in that color;
        // expertMode prints as True or False.
        StatsLabel.text = "Current Level\n[ADFF2F]" + myGameManager.SavedLevelName + "[-]\n\nPlay Time\n[ADFF2F]" + displayTime + "[-]\n\nProgress\n[ADFF2F]" + myGameManager.GameProgress + "%" + "[-]\n\nExpert Mode [ADFF2F]" + expertMode.ToString() + "[-]\n\nAverage Grade [ADFF2F]" + myGameManager.AverageGradeLetter + "[-]\n\nClone Summary:" + "[-]\nUsed: [ADFF2F]" + myGameManager.TotalInstances +"[-]\n\nKilled: [ADFF2F]" +myGameManager.TotalKilled +"[-]";
        
    }

    public virtual void ConvertTime()
    {
        // Splits total seconds into hours, minutes and seconds, e.g. 3725 gives 1, 2 and 5 and the
        // text "01:02:05"; "{0:00}" only pads, so 100 hours prints as "100".
        hours = (int)(myGameManager.TotalTime / 3600);
        minutes = (int)((myGameManager.TotalTime % 3600) / 60);
        seconds = (int)((myGameManager.TotalTime % 3600) % 60);
        displayTime = string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, seconds);
    }

    public virtual System.Collections.IEnumerator MoveInMainMenu()
    {
        for (i = 0; i < MainButtons.Length; i++)
        {
            // Each button tweens to x = 120 over 0.05 s, keeping its own y, and the wait staggers
            // the buttons one after another.
            TweenPosition.Begin(MainButtons[i], 0.05f, new UnityEngine.Vector3(120, MainButtons[i].transform.localPosition.y, 0));
            yield return new UnityEngine.WaitForSeconds(0.05f);
        }
    }

    public virtual System.Collections.IEnumerator MoveOutMainMenu()
    {
        for (i = 0; i < MainButtons.Length; i++)
        {
            // Reverse of MoveInMainMenu, sending each button to x = -100.
            TweenPosition.Begin(MainButtons[i], 0.05f, new UnityEngine.Vector3(-100, MainButtons[i].transform.localPosition.y, 0));
            yield return new UnityEngine.WaitForSeconds(0.05f);
        }
    }

    public virtual void Main()
    {
    }
}
