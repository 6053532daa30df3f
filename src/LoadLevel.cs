/// <summary>
/// On click, asks the GameManager to load the level number set in the inspector.
/// </summary>
[System.Serializable]
public class LoadLevel : UnityEngine.MonoBehaviour
{
    public int LevelToLoad;

    public LoadLevel()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void OnClick()
    {
        // The GameManager object is looked up by name on every click.
        UnityEngine.GameObject.Find("GameManager").SendMessage("LoadNextLevel", LevelToLoad);
    }

    public virtual void Main()
    {
    }
}
