/// <summary>
/// On click, finds the LevelManager by object name and asks it to reload the current level.
/// </summary>
[System.Serializable]
public class RestartLevel : UnityEngine.MonoBehaviour
{
    public RestartLevel()
    {
    }

    public virtual void OnClick()
    {
        ((LevelManager)UnityEngine.GameObject.Find("LevelManager").transform.GetComponent(typeof(LevelManager))).SendMessage("ReloadLevel");
    }

    public virtual void Main()
    {
    }
}
