/// <summary>
/// On click, finds the LevelManager by object name and asks it to save the level.
/// </summary>
[System.Serializable]
public class SaveAndContinue : UnityEngine.MonoBehaviour
{
    public SaveAndContinue()
    {
    }

    public virtual void OnClick()
    {
        ((LevelManager)UnityEngine.GameObject.Find("LevelManager").transform.GetComponent(typeof(LevelManager))).SendMessage("LevelSave");
    }

    public virtual void Main()
    {
    }
}
