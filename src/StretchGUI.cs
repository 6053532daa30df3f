/// <summary>
/// Sets this object's BoxCollider width and height to the screen's pixel size once at Start,
/// leaving depth as it was, e.g. a 1920×1080 screen gives (1920, 1080, z).
/// </summary>
[System.Serializable]
public class StretchGUI : UnityEngine.MonoBehaviour
{
    public float myScale;

    public StretchGUI()
    {
    }

    public virtual void Start()
    {
        int windowWidth = UnityEngine.Screen.width;
        // Needs a BoxCollider on this object; a later resolution change is not picked up.
        UnityEngine.Vector3 colliderSize = ((UnityEngine.BoxCollider)this.transform.GetComponent(typeof(UnityEngine.BoxCollider))).size;
        colliderSize.x = windowWidth;
        ((UnityEngine.BoxCollider)this.transform.GetComponent(typeof(UnityEngine.BoxCollider))).size = colliderSize;
        int windowHeight = UnityEngine.Screen.height;
        colliderSize = ((UnityEngine.BoxCollider)this.transform.GetComponent(typeof(UnityEngine.BoxCollider))).size;
        colliderSize.y = windowHeight;
        ((UnityEngine.BoxCollider)this.transform.GetComponent(typeof(UnityEngine.BoxCollider))).size = colliderSize;
    }

    public virtual void Main()
    {
    }
}
