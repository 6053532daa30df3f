/// <summary>
/// Each frame, copies the LevelManager's displayTime text into this object's label.
/// </summary>
[System.Serializable]
public class TimerLabel : UnityEngine.MonoBehaviour
{
    public LevelManager myLevelManager;

    public UILabel myText;

    public TimerLabel()
    {
    }

    public virtual void Start()
    {
        myText = (UILabel)this.transform.GetComponent(typeof(UILabel));
        // Found by object name once, so the label follows whichever LevelManager exists at Start.
        myLevelManager = (LevelManager)UnityEngine.GameObject.Find("LevelManager").transform.GetComponent(typeof(LevelManager));
    }

    /// <summary>
    /// Copies each frame without checking whether the text changed.
    /// </summary>
    public virtual void Update()
    {
        myText.text = myLevelManager.displayTime;
    }

    public virtual void Main()
    {
    }
}
