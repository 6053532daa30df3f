/// <summary>
/// On click, has the assigned main menu rebuild its stats text through MainMenuUI.LoadStats.
/// </summary>
[System.Serializable]
public class LoadStats : UnityEngine.MonoBehaviour
{
    public MainMenuUI myMainMenuUI;

    public LoadStats()
    {
    }

    public virtual void OnClick()
    {
        myMainMenuUI.SendMessage("LoadStats");
    }

    public virtual void Main()
    {
    }
}
