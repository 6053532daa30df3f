/// <summary>
/// Confirm button for main menu questions. Each exact question text maps to one GameManager request
/// or to quitting. The question label comes from the inspector, while the GameManager is looked up
/// by name at Start.
/// </summary>
[System.Serializable]
public class YesButtonMM : UnityEngine.MonoBehaviour
{
    public UILabel QuestionLabel;

    public GameManager myGameManager;

    public YesButtonMM()
    {
    }

    // Use this for initialization
    public virtual void Start()
    {
        myGameManager = (GameManager)UnityEngine.GameObject.Find("GameManager").transform.GetComponent(typeof(GameManager));
    }

    public virtual void OnClick()
    {
        if (QuestionLabel.text == "Load level select screen?")
        {
            myGameManager.SendMessage("LoadLevelSelect");
        }
        // Continuing reloads the GameManager's SavedLevel, while a new game always starts at level
        // 1.
        if (QuestionLabel.text == "Continue saved game?")
        {
            myGameManager.SendMessage("LoadNextLevel", myGameManager.SavedLevel);
        }
        if (QuestionLabel.text == "Start a new game?")
        {
            myGameManager.SendMessage("LoadNextLevel", 1);
        }
        // Matches the text QuitButton writes.
        if (QuestionLabel.text == "Quit game?")
        {
            UnityEngine.Application.Quit();
        }
    }

    public virtual void Main()
    {
    }
}
