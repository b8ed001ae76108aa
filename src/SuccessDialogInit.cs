/*
 * Hides its StarsModule as it starts opening and, once the open completes, shows the number held
 * in stars. Open does nothing while _isOpened is set, so the stars are hidden and replayed only
 * once per opening.
 */
using UnityEngine;
using UnityEngine.UI;

public class SuccessDialogInit : Dialog
{
    public int stars;
    public int score;
    public int bestScore;
    public int time;
    public int level;

    public Text levelText;
    public Text scoreText;
    public Text bestScoreText;


    

    public override void OpenComplete()
    {
        base.OpenComplete();


       

        gameObject.GetComponentInChildren<StarsModule>().Show(stars);
    }

    public override void Open()
    {


        if (_isOpened)
        {
            return;
        }

        gameObject.GetComponentInChildren<StarsModule>().Hide();

        base.Open();
    }
}
