/// <summary>
/// On click, enables the game menu button again; QuestionPromptButton disables it when it opens a
/// question.
/// </summary>
[System.Serializable]
public class NoButton : UnityEngine.MonoBehaviour
{
    public UIButton GameMenuButton;

    public NoButton()
    {
    }

    public virtual void OnClick()
    {
        GameMenuButton.isEnabled = true;
    }

    public virtual void Main()
    {
    }
}
