/// <summary>
/// Closes the expert mode warning and sends OnClick to the expert checkbox.
/// </summary>
[System.Serializable]
public class NoExpertButton : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject ExpertWarning;

    public ExpertModeOption ExpertCheckBox;

    public NoExpertButton()
    {
    }

    public virtual void OnClick()
    {
        ExpertWarning.SetActive(false);
        // Simulates a click on the checkbox.
        ExpertCheckBox.SendMessage("OnClick");
    }

    public virtual void Main()
    {
    }
}
