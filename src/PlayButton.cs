/*
 * On click, writes one of two inspector questions into the shared question label. The choice
 * depends on whether the play label reads exactly "CONTINUE", the text MainMenuUI writes when a
 * save exists.
 */
using System;

[System.Serializable]
public class PlayButton : UnityEngine.MonoBehaviour
{
    public UILabel QuestionLabel;

    public UILabel myLabel;

    public String NewGameQuestion;

    public String ContinueQuestion;

    public PlayButton()
    {
    }

    public virtual void OnClick()
    {
        // Any other text, including "NEW GAME", picks the new-game question.
        if (myLabel.text == "CONTINUE") 
        {
            QuestionLabel.text = ContinueQuestion;
        }
        else
        {
            QuestionLabel.text = NewGameQuestion;
        }
        
    }

    public virtual void Main()
    {
    }
}
