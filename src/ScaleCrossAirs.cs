/// <summary>
/// Crosshair scaling. ScaleDown jumps the object to LargeScale and then eases it back to the scale
/// it had at Start, frame by frame.
/// </summary>
[System.Serializable]
public class ScaleCrossAirs : UnityEngine.MonoBehaviour
{
    public UnityEngine.Vector3 OriScale;

    public UnityEngine.Vector3 LargeScale;

    public UnityEngine.Transform myTransform;

    public bool Growing;

    public bool Shrinking;

    public ScaleCrossAirs()
    {
    }

    public virtual void Start()
    {
        myTransform = this.transform;
        OriScale = myTransform.localScale;
    }

    public virtual System.Collections.IEnumerator ScaleDown()
    {
        Growing = false;
        Shrinking = true;
        myTransform.localScale = LargeScale;
        // Unity's Vector3 != compares approximately, so the loop ends once the scale is close
        // enough to OriScale.
        while (myTransform.localScale != OriScale)
        {
            // Each frame covers about 25·deltaTime of the remaining gap, e.g. around 42% at 60
            // fps; when deltaTime reaches 0.04 or more, t is clamped to 1 and the scale arrives in
            // one step.
            myTransform.localScale = UnityEngine.Vector3.Slerp(myTransform.localScale, OriScale, 25 * UnityEngine.Time.deltaTime);
            // Setting Growing to true while this runs stops the shrink and leaves the scale where
            // it is.
            if (Growing)
            {
                break;
            }
            yield return null;
        }
    }

    public virtual void Main()
    {
    }
}
