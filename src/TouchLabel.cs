/// <summary>
/// Shows the current number of screen touches on its label, updated every frame.
/// </summary>
[System.Serializable]
public class TouchLabel : UnityEngine.MonoBehaviour
{
    public UILabel myLabel;

    public TouchLabel()
    {
    }

    public virtual void Start()
    {
        myLabel = (UILabel)this.transform.GetComponent(typeof(UILabel));
    }

    public virtual void Update()
    {
        myLabel.text = UnityEngine.Input.touchCount.ToString();
    }

    public virtual void Main()
    {
    }
}
