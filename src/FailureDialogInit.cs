/*
 * Writes the level and score into their labels, then opens through the base Dialog. A repeated
 * Open while _isOpened is set returns early and leaves the labels unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class FailureDialogInit : Dialog
{
    public int stars;
    public int score;
    public int time;
    public int level;

     public Text levelText;
    public Text scoreText;

    public override void OpenComplete()
    {
        base.OpenComplete();

    }

    public override void Open()
    {
        if (_isOpened)
        {
            return;
        }

        levelText.text = "Level " + level.ToString();
        scoreText.text = score.ToString();

        base.Open();
    }
}
