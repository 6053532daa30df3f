/*
 * On click, writes this button's question into the shared "Question" label and disables the game
 * menu button until NoButton enables it again.
 */
using System;

[System.Serializable]
public class QuestionPromptButton : UnityEngine.MonoBehaviour
{
    public String Question;

    public UILabel QuestionLabel;

    public UIButton GameMenuButton;

    public QuestionPromptButton()
    {
    }

    public virtual void Start()
    {
        // Replaces any inspector-assigned label with the UILabel on the object named Question.
        QuestionLabel = (UILabel)UnityEngine.GameObject.Find("Question").transform.GetComponent(typeof(UILabel));
    }

    public virtual void OnClick()
    {
        // YesButton acts only when this text equals one of its exact literal questions.
        QuestionLabel.text = Question;
        GameMenuButton.isEnabled = false;
    }

    public virtual void Main()
    {
    }
}
