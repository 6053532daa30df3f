/// <summary>
/// Confirm button for in-game questions. It reads the question label's exact text and runs the
/// matching LevelManager action. On "Exit Application?" it waits 1.5 s and then quits. Text that
/// matches none of the four questions does nothing.
/// </summary>
[System.Serializable]
public class YesButton : UnityEngine.MonoBehaviour
{
    public UILabel QuestionLabel;

    public LevelManager myLevelManager;

    public YesButton()
    {
    }

    // Use this for initialization
    public virtual void Start()
    {
        myLevelManager = (LevelManager)UnityEngine.GameObject.Find("LevelManager").transform.GetComponent(typeof(LevelManager));
        // Looks up the labels by object name, so the Question label here is the one
        // QuestionPromptButton writes to.
        QuestionLabel = (UILabel)UnityEngine.GameObject.Find("Question").transform.GetComponent(typeof(UILabel));
    }
    public virtual System.Collections.IEnumerator OnClick()
    {
        // The checks are separate ifs, but the label holds one text, so at most one branch
        // matches.
        if (QuestionLabel.text == "Exit Application?")
        {
            // OnClick can wait because it is a coroutine; the delay runs before quitting.
            yield return new UnityEngine.WaitForSeconds(1.5f);
            UnityEngine.Application.Quit();
        }
        if (QuestionLabel.text == "Load Main Menu?")
        {
            myLevelManager.LoadMenu();
        }
        if (QuestionLabel.text == "Restart current level?")
        {
            myLevelManager.ReloadLevel();
        }
        if (QuestionLabel.text == "Load level select screen?")
        {
            myLevelManager.LoadLevelSelect();
        }
    }

    public virtual void Main()
    {
    }
}
