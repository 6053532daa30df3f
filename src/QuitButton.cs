/// <summary>
/// On click, sets the question label to "Quit game?", the exact text YesButtonMM checks before
/// quitting.
/// </summary>
[System.Serializable]
public class QuitButton : UnityEngine.MonoBehaviour
{
    public UILabel QuestionLabel;

    public QuitButton()
    {
    }

    public virtual void OnClick()
    {
        QuestionLabel.text = "Quit game?";
    }

    public virtual void Main()
    {
    }
}
