/// <summary>
/// Makes a title reflection flicker by toggling its renderer on random timers. The next toggle time
/// is kept as an absolute Time.time deadline in myTimeToWait. Update toggles whenever that deadline
/// has passed, and each toggle sets a new one. With move set, the mesh starts hidden and shows only
/// in brief flashes; otherwise it stays visible for long spans with brief drops.
/// </summary>
[System.Serializable]
public class TitleReflectScript : UnityEngine.MonoBehaviour
{
    public UnityEngine.MeshRenderer myRenderer;

    public float myTimeToWait;

    public UnityEngine.Transform myTransform;

    public int Dn;

    public bool move;

    public TitleReflectScript()
    {
    }

    public virtual void Start()
    {
        myRenderer = (UnityEngine.MeshRenderer)this.transform.GetComponent(typeof(UnityEngine.MeshRenderer));
        
        if (move)
        {
            myRenderer.enabled = false;
        }
        // Time.time counts from game start, so an object created after this first deadline toggles
        // on its first frame.
        myTimeToWait = 4.5f + UnityEngine.Random.Range(5f, 1f);
        myTransform = this.transform;
        // Dn is 1 when the parent's name contains "Dn", and -1 otherwise.
        if (myTransform.parent.gameObject.name.Contains("Dn")) 
        {
            Dn = 1;
        }
        else
        {
            Dn = -1;
        }
    }

    public virtual void Update()
    {
        if (UnityEngine.Time.time > myTimeToWait)
        {
            ToggleMesh();
        }
    }

    public virtual void ToggleMesh()
    {
        if (myRenderer.enabled)
        {
            myRenderer.enabled = false;
            if (move)
            {
                myTimeToWait = UnityEngine.Time.time + UnityEngine.Random.Range(5f, 1f);
            }
            else
            {
                // Without move, the mesh is hidden only 0.01 to 0.1 s before showing again.
                myTimeToWait = UnityEngine.Time.time + UnityEngine.Random.Range(0.01f, 0.1f);
            }
        }
        else
        {
            myRenderer.enabled = true;
            if (move)
            {
                // With move, the mesh stays visible only 0.001 to 0.1 s.
                myTimeToWait = UnityEngine.Time.time + UnityEngine.Random.Range(0.001f, 0.1f);
            }
            else
            {
                myTimeToWait = UnityEngine.Time.time + UnityEngine.Random.Range(2, 1.5f);
            }
        }
        
    }

    public virtual void Main()
    {
    }
}
