/*
 * Treats a "Ball"-tagged collider entering its trigger as a ball taken behind the wicket. It
 * destroys the ball, records a "0" for that delivery in the over's score strip and, in top
 * matches, refreshes the chase text. One second later it sets `startBall`, so
 * `BallBehaviour.Update` bowls again.
 */
using UnityEngine;
using UnityEngine.UI;

public class BehindWicket : MonoBehaviour {

    public Animator player;
    public GameObject[] scoreText_list = new GameObject[6];
    public Text txt_toWin;

	//--------------------------------------------------------------------------------------------------
	void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Ball")
        {
            Destroy(col.gameObject);
            Debug.Log("keeper");
            Invoke("GetReadyForNextBall", 1f);
            Singleton.instance.score_list.Add("0");
            // `Bowl` has already incremented `noOfBalls`, so `noOfBalls - 1` is this delivery's
            // 0-based slot; for example, the third ball uses slot 2.
            scoreText_list[Singleton.instance.noOfBalls -1 ].SetActive(true);
            scoreText_list[Singleton.instance.noOfBalls-1].GetComponentInChildren<Text>().text = Singleton.instance.score_list[Singleton.instance.noOfBalls-1];

            if (Singleton.instance.isThisTopMatch == true)
            {
                // For example, target 50, score 38 and 9 balls left reads "... need 12 runs in 9".
                txt_toWin.text = "" + Singleton.instance.curr_teamName + " need " + (Singleton.instance.target_score - Singleton.instance.score) + " runs in " + Singleton.instance.balls_left;
            }
        }
    }
	
	//--------------------------------------------------------------------------------------------------
	void ResetPlayer()
    {
        // Returns the batsman animation to idle, off the front foot, at normal playback speed.
        player.GetComponent<Animator>().Play("idle");
        player.GetComponent<Animator>().SetBool("frontfoot" , false);
        player.GetComponent<Animator>().speed = 1;
    }

	//------------------------------------------------------------
	void GetReadyForNextBall()
    {
        Singleton.instance.startBall = true;
    }
}
