/// <summary>
/// In Awake, scales this object to 100 units more than the screen in width and height, e.g.
/// 1280×720 gives x = 1380 and y = 820, with z unchanged.
/// </summary>
[System.Serializable]
public class StretchSprite : UnityEngine.MonoBehaviour
{
    public StretchSprite()
    {
    }

    public virtual void Awake()
    {
        int windowWidth = UnityEngine.Screen.width + 100;
        UnityEngine.Vector3 spriteScale = this.transform.localScale;
        spriteScale.x = windowWidth;
        this.transform.localScale = spriteScale;
        int windowHeight = UnityEngine.Screen.height + 100;
        spriteScale = this.transform.localScale;
        spriteScale.y = windowHeight;
        this.transform.localScale = spriteScale;
    }

    public virtual void Main()
    {
    }
}
