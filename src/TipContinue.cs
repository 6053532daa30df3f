/// <summary>
/// On click, asks the GUIManager to move to the next tip.
/// </summary>
[System.Serializable]
public class TipContinue : UnityEngine.MonoBehaviour
{
    public GUIManager GuiManagerScript;

    public TipContinue()
    {
    }

    public virtual void Start()
    {
        // Takes the object tagged GUI that Unity returns for that tag.
        GuiManagerScript = (GUIManager)UnityEngine.GameObject.FindGameObjectWithTag("GUI").transform.GetComponent(typeof(GUIManager));
    }

    public virtual void OnClick()
    {
        GuiManagerScript.SendMessage("NextTip");
    }

    public virtual void Main()
    {
    }
}
