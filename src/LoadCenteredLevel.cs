/// <summary>
/// Sends the level number shown on the grid's centered entry to the GameManager, or asks it for the
/// main menu when nothing is centered.
/// </summary>
[System.Serializable]
public class LoadCenteredLevel : UnityEngine.MonoBehaviour
{
    public UICenterOnChild myGrid;

    public int number;

    public string myLevelToLoad;

    public GameManager myGameManager;

    public LoadCenteredLevel()
    {
    }

    public virtual void Start()
    {
        // The GameManager is looked up by object name once, so a scene without an object named
        // GameManager fails here.
        myGameManager = (GameManager)UnityEngine.GameObject.Find("GameManager").transform.GetComponent(typeof(GameManager));
    }

    public virtual void OnClick()
    {
        if (myGrid.centeredObject != null)
        {
            // The centered entry needs a child named LevelNumber with a UILabel; its text is
            // parsed, so "3" becomes LoadNextLevel(3), and non-numeric text makes int.Parse throw.
            myLevelToLoad = ((UILabel)myGrid.centeredObject.transform.FindChild("LevelNumber").GetComponent(typeof(UILabel))).text;
            number = int.Parse(myLevelToLoad);
            myGameManager.SendMessage("LoadNextLevel", number);
        }
        else
        {
            myGameManager.SendMessage("LoadMainMenu");
        }
    }

    public virtual void Main()
    {
    }
}
