/// <summary>
/// Tutorial tip trigger. At start, an optional button is tweened to the mirror of its position
/// across y = 0. When the player enters the trigger, the button slides back. An optional label
/// slides into view, gets a TypewriterEffect on its first child, stays for three seconds and slides
/// back. With playOnce the label sequence runs on the first entry only; otherwise it repeats on
/// every entry, and the button returns only on the first.
/// </summary>
[System.Serializable]
public class ShowUIButton_Tip : UnityEngine.MonoBehaviour
{
    public bool Played;

    public UnityEngine.GameObject myButton;

    public UnityEngine.Vector3 ButtonPos;

    public TweenPosition myTweenPosition;

    public UnityEngine.GameObject myLabel;

    public UnityEngine.Vector3 LabelPos;

    public bool Xpos;

    public bool blinkOne;

    public GUIManager myGuiManager;

    public bool playOnce;

    public float ButtonDuration;

    public float LabelDuration;

    public float labelDelay;

    public ShowUIButton_Tip()
    {
    }

    public virtual void Start()
    {
        myGuiManager = (GUIManager)UnityEngine.GameObject.Find("DarkGameGUI").transform.GetComponent(typeof(GUIManager));
        myTweenPosition = (TweenPosition)this.transform.GetComponent(typeof(TweenPosition));
        
        if (myButton != null)
        {
            ButtonPos = myButton.transform.localPosition;
            // y - 2y is -y, so a button at y = 200 starts at y = -200 and is restored from there.
            TweenPosition.Begin(myButton, 0.25f, new UnityEngine.Vector3(ButtonPos.x, ButtonPos.y - (ButtonPos.y * 2), ButtonPos.z));
        }
        if (myLabel != null)
        {
            // Saved before any tween so every slide-back returns to the authored spot.
            LabelPos = myLabel.transform.localPosition;
        }
    }

    /// <summary>
    /// Unity runs an IEnumerator OnTriggerEnter as a coroutine, which is what allows the waits
    /// below.
    /// </summary>
    public virtual System.Collections.IEnumerator OnTriggerEnter(UnityEngine.Collider other)
    {
        // Only colliders tagged Player start the tip.
        if (other.tag == "Player")
        {
            if (!Played && myButton != null)
            {
                // The easing is set on the tweener right after Begin, so this slide uses EaseOut.
                TweenPosition.Begin(myButton, ButtonDuration, ButtonPos);
                ((UITweener)myButton.GetComponent(typeof(UITweener))).method = UITweener.Method.EaseOut;
            }

            if (!playOnce)
            {
                if (blinkOne)
                {
                    myGuiManager.SendMessage("BlinkOne");
                }
                if (myLabel != null)
                {
                    // Timeline, e.g. labelDelay 1 and LabelDuration 0.5: the label arrives at 1.5
                    // s, typing starts there, and the slide back begins at 4.5 s and ends at 5 s.
                    yield return new UnityEngine.WaitForSeconds(labelDelay);
                    // Xpos slides the label to x = 5; otherwise it mirrors y, as Start does for
                    // the button.
                    if (Xpos)
                    {
                        TweenPosition.Begin(myLabel, LabelDuration, new UnityEngine.Vector3(5, LabelPos.y, LabelPos.z));
                        ((UITweener)myLabel.GetComponent(typeof(UITweener))).method = UITweener.Method.EaseInOut;
                        yield return new UnityEngine.WaitForSeconds(LabelDuration);
                        // Typing starts only after the label has finished arriving.
                        myLabel.transform.GetChild(0).gameObject.AddComponent(typeof(TypewriterEffect));
                        yield return new UnityEngine.WaitForSeconds(3);
                        TweenPosition.Begin(myLabel, LabelDuration, new UnityEngine.Vector3(LabelPos.x, LabelPos.y, LabelPos.z));
                    }
                    else
                    {
                        TweenPosition.Begin(myLabel, LabelDuration, new UnityEngine.Vector3(LabelPos.x, LabelPos.y * -1, LabelPos.z));
                        ((UITweener)myLabel.GetComponent(typeof(UITweener))).method = UITweener.Method.EaseInOut;
                        yield return new UnityEngine.WaitForSeconds(LabelDuration);
                        myLabel.transform.GetChild(0).gameObject.AddComponent(typeof(TypewriterEffect));
                        yield return new UnityEngine.WaitForSeconds(3);
                        TweenPosition.Begin(myLabel, LabelDuration, new UnityEngine.Vector3(LabelPos.x, LabelPos.y, LabelPos.z));
                    }
                }

            }
            else
            {
                // In this branch playOnce is already true, so only Played decides.
                if (playOnce && !Played)
                {
                    // Set at once, so an entry during the waits below does not play it again.
                    Played = true;
                    if (blinkOne)
                    {
                        myGuiManager.SendMessage("BlinkOne");
                    }
                    if (myLabel != null)
                    {
                        yield return new UnityEngine.WaitForSeconds(labelDelay);
                        if (Xpos)
                        {
                            TweenPosition.Begin(myLabel, LabelDuration, new UnityEngine.Vector3(5, LabelPos.y, LabelPos.z));
                            ((UITweener)myLabel.GetComponent(typeof(UITweener))).method = UITweener.Method.EaseInOut;
                            yield return new UnityEngine.WaitForSeconds(LabelDuration);
                            myLabel.transform.GetChild(0).gameObject.AddComponent(typeof(TypewriterEffect));
                            yield return new UnityEngine.WaitForSeconds(3);
                            TweenPosition.Begin(myLabel, LabelDuration, new UnityEngine.Vector3(LabelPos.x, LabelPos.y, LabelPos.z));
                        }
                        else
                        {
                            TweenPosition.Begin(myLabel, LabelDuration, new UnityEngine.Vector3(LabelPos.x, LabelPos.y * -1, LabelPos.z));
                            ((UITweener)myLabel.GetComponent(typeof(UITweener))).method = UITweener.Method.EaseInOut;
                            yield return new UnityEngine.WaitForSeconds(LabelDuration);
                            myLabel.transform.GetChild(0).gameObject.AddComponent(typeof(TypewriterEffect));
                            yield return new UnityEngine.WaitForSeconds(3);
                            TweenPosition.Begin(myLabel, LabelDuration, new UnityEngine.Vector3(LabelPos.x, LabelPos.y, LabelPos.z));
                        }
                    }

                }
            }
            // Without playOnce, set only after the whole sequence, so a second entry during the
            // waits above still sees Played as false.
            Played = true;
        }
    }

    public virtual void Main()
    {
    }
}
