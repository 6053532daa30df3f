/*
 * Seed picker. Clicking opens the option panel and fills one entry per SeedButtons index from the
 * Seeds flags. It then hides the listed UI objects and nearly freezes game time. SeedToggleScript
 * ends the choice through TurnOnUI and a time scale of 1. Seeds, BackGrounds and LabelScripts are
 * indexed in step with SeedButtons, so each must be at least as long.
 */
using System;

[System.Serializable]
public class SeedButtonScript : UnityEngine.MonoBehaviour
{
    public String mySprite;

    public UnityEngine.Transform SeedOptionPanel;

    public bool[] Seeds;

    public UnityEngine.Transform[] SeedButtons;

    public UnityEngine.GameObject SeedHighlight;

    public UnityEngine.GameObject NewSeedLabel;

    public UISlicedSprite[] BackGrounds;

    public UILabel[] LabelScripts;

    public String Labels;

    public UnityEngine.GameObject[] myUI;

    public bool TouchControls;

    public int i;

    public SeedButtonScript()
    {
    }

    public virtual void Start()
    {
        for (i = 0; i < SeedButtons.Length; i++)
        {
            // Each seed button needs its background sprite as child 0 and its label as child 1.
            BackGrounds[i] = (UISlicedSprite)SeedButtons[i].transform.GetChild(0).GetComponent(typeof(UISlicedSprite));
            LabelScripts[i] = (UILabel)SeedButtons[i].transform.GetChild(1).GetComponent(typeof(UILabel));
            SeedOptionPanel.gameObject.SetActive(false);
        }
    }

    public virtual void OnClick()
    {
        SeedOptionPanel.gameObject.SetActive(true);
        for (i = 0; i < SeedButtons.Length; i++)
        {
            // Unlocked seeds get a white label and an enabled button; locked ones show a red
            // "Error" and are disabled.
            if (Seeds[i]) 
            {
                LabelScripts[i].color = UnityEngine.Color.white;
                
                // Only indexes 0 to 3 have names here; a higher unlocked index keeps whatever text
                // its label already had.
                if (i == 0) 
                {
                    LabelScripts[i].text = "CLONE";
                }

                if (i == 1) 
                {
                    LabelScripts[i].text = "BLOCK";
                }

                if (i == 2) 
                {
                    LabelScripts[i].text = "GRAVITY\nSPHERE";
                }

                if (i == 3) 
                {
                    LabelScripts[i].text = "JUMP PAD";
                }

                
                ((UIButton)SeedButtons[i].GetComponent(typeof(UIButton))).isEnabled = true;
            }
            else
            {
                LabelScripts[i].text = "Error";
                LabelScripts[i].color = UnityEngine.Color.red;
                ((UIButton)SeedButtons[i].GetComponent(typeof(UIButton))).isEnabled = false;
            }
        }
        
        TurnOffUI();
        // 0.001 instead of 0 keeps time moving very slowly while the panel is open.
        UnityEngine.Time.timeScale = 0.001f;
    }

    public virtual void TurnOffUI()
    {
        for (i = 0; i < myUI.Length; i++)
        {
            myUI[i].SetActive(false);
        }
    }

    public virtual void TurnOnUI()
    {
        for (i = 0; i < myUI.Length; i++)
        {
            if (TouchControls)
            {
                myUI[i].SetActive(true);
            }
            else
            {
                // Without touch controls only the first two entries come back, e.g. with five
                // entries the last three stay hidden.
                if (i < 2)
                {
                    myUI[i].SetActive(true);
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
