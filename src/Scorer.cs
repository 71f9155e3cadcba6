/*
 * Scores a batted ball when it enters this trigger. It plays a sound on fours and sixes and adds
 * the shot's runs to a coin counter that pays one coin per five. It shows the matching score
 * graphic, clears the shot flags in Singleton and destroys the ball. One second later
 * GetReadyForNextBall hides the graphics and sets startBall for the next delivery.
 */
using UnityEngine;

public class Scorer : MonoBehaviour {
	public GameObject scr1;
	public GameObject scr2;
	public GameObject scr3;
	public GameObject scr4;
	public GameObject scr6;
	public Animator player;

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.tag == "HitBalls")
		{
			//play sound
			if (Singleton.instance.shot_score == 4 || Singleton.instance.shot_score == 6) {
				AudioSource audio = GetComponent<AudioSource> ();
				audio.Play ();
			}

			// coins_counter carries the remainder between hits. From 3, a four makes 7, which is
			// above 5, so one coin is added and 2 remains. A total of exactly 5 pays nothing until
			// the next hit, and at most one coin is paid per hit.
			if (Singleton.instance.shot_score == 6) {
				Singleton.instance.coins_counter += 6;
				if (Singleton.instance.coins_counter > 5) {
					GameData.coins += 1;
					Singleton.instance.coins_counter -= 5;
				}

				scr6.SetActive(true);
			} else if (Singleton.instance.shot_score == 4) {
				Singleton.instance.coins_counter += 4;
				if (Singleton.instance.coins_counter > 5) {
					GameData.coins += 1;
					Singleton.instance.coins_counter -= 5;
				}

				scr4.SetActive(true);
			} else if (Singleton.instance.shot_score == 3) {
				Singleton.instance.coins_counter += 3;
				if (Singleton.instance.coins_counter > 5) {
					GameData.coins += 1;
					Singleton.instance.coins_counter -= 5;
				}

				scr3.SetActive(true);
			} else if (Singleton.instance.shot_score == 2) {
				Singleton.instance.coins_counter += 2;
				if (Singleton.instance.coins_counter > 5) {
					GameData.coins += 1;
					Singleton.instance.coins_counter -= 5;
				}

				scr2.SetActive(true);
			} else {
				Singleton.instance.coins_counter += 1;
				if (Singleton.instance.coins_counter > 5) {
					GameData.coins += 1;
					Singleton.instance.coins_counter -= 5;
				}

				scr1.SetActive(true);
			}

			Singleton.instance.shotMoving = false;
			Debug.Log("fffffffffff shotMoving "+Singleton.instance.shotMoving);
			Singleton.instance.scoopShot = false;
			Singleton.instance.plateShot = false;
			Destroy(col.gameObject);
			Invoke("GetReadyForNextBall",1f);
		}
	}

	void ResetPlayer() {
		player.GetComponent<Animator>().Play("idle");
		player.GetComponent<Animator>().SetBool("hit",false);
		player.GetComponent<Animator>().speed = 1f;
	}

	void GetReadyForNextBall() {
		Singleton.instance.startBall = true;
		scr1.SetActive(false);
		scr2.SetActive(false);
		scr3.SetActive(false);
		scr4.SetActive(false);
		scr6.SetActive(false);
	}
}
