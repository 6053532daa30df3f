/// <summary>
/// Shows on its own label whether the device supports image effects, as "Image Effects: True" or
/// "False".
/// </summary>
[System.Serializable]
public class SupportIE : UnityEngine.MonoBehaviour
{
    public SupportIE()
    {
    }

    public virtual void Start()
    {
        ((UILabel)this.transform.GetComponent(typeof(UILabel))).text = "Image Effects: " + UnityEngine.SystemInfo.supportsImageEffects.ToString();
    }

    public virtual void Main()
    {
    }
}
