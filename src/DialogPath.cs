/*
 * Serializable dialogue data: a base type holding text lines, and a variant with two choices and
 * two integer answers.
 */
using UnityEngine;

[System.Serializable]
public abstract class DialogPath
{
    public string[] texts;
}

[System.Serializable]
public class QuestionDialogPath : DialogPath
{
    public string choice1;
    public string choice2;

    public int answer1;
    public int answer2;
}
