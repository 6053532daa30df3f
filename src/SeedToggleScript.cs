/*
 * One choice in the seed panel. On click it restores the hidden UI and copies its own sprite name
 * onto the seed button's background, so the chosen seed shows there. It then sets time back to
 * normal speed and hides its parent.
 */
using System;

[System.Serializable]
public class SeedToggleScript : UnityEngine.MonoBehaviour
{
    public String mySprite;

    public UISlicedSprite SeedButtonBack;

    public SeedButtonScript SeedButton;

    public UnityEngine.Transform myParent;

    public SeedToggleScript()
    {
    }

    public virtual void Awake()
    {
        // Both lookups need an object named SeedButton, with its background sprite as child 0.
        SeedButtonBack = (UISlicedSprite)UnityEngine.GameObject.Find("SeedButton").transform.GetChild(0).GetComponent(typeof(UISlicedSprite));
        SeedButton = (SeedButtonScript)UnityEngine.GameObject.Find("SeedButton").transform.GetComponent(typeof(SeedButtonScript));
        // The sprite name is read once, so a later change to this choice's sprite is not carried
        // over.
        mySprite = ((UISlicedSprite)this.transform.GetChild(0).GetComponent(typeof(UISlicedSprite))).spriteName;
        myParent = this.transform.parent.transform;
    }

    public virtual void OnClick()
    {
        SeedButton.SendMessage("TurnOnUI");
        SeedButtonBack.spriteName = mySprite;
        UnityEngine.Time.timeScale = 1;
        // Deactivates the parent object so the whole panel closes along with this choice.
        myParent.gameObject.SetActive(false);
    }

    public virtual void Main()
    {
    }
}
