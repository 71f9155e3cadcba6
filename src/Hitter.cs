/*
 * Turns a button press into a shot. Hit picks a shot type from the Singleton type flags, starts
 * its animation, sets the matching pending flag and count_score, and ResetShots clears the pending
 * flags 1.2 seconds later. When the bowled ball enters this trigger, OnTriggerEnter2D chooses runs
 * from whichever flag is still pending. It then sets shotMoving or scoopShot, spawns the hit ball
 * in place of the bowled one and stores it in BallBehaviour.hitBall for GameData to move.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Hitter : MonoBehaviour {
	
	public Animator player_anim;
	public GameObject prefab_hitBall;
	public GameObject player;
	public GameObject dummy_player;
	public Text txt_score;

	/// <summary>
	/// Clears a plate flag that may still be set from earlier play, so the first ball is not taken
	/// as a plate shot.
	/// </summary>
	void Start()
	{

		Singleton.instance.plate_shot = false;

	}

	/// <summary>
	/// Keyboard input is read in Update, so every frame's button press is seen.
	/// </summary>
	void Update () {
		if (Input.GetButtonDown ("Frontfoot")){
			Hit ();
		}
		if (Input.GetButtonDown ("Backfoot")){
		}
	}
	/// <summary>
	/// Hides this object and clears the "hit" animator bool.
	/// </summary>
	public void DeactivatePlayer(){
		this.gameObject.SetActive (false);
		player_anim.SetBool ("hit", false);
	}
	/// <summary>
	/// Only objects tagged "Ball" count; the hit is registered by stopping bowling and choosing
	/// runs.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col) {
		Debug.Log("hit");
		if (col.gameObject.tag == "Ball") {
			Singleton.instance.bowling = false;

			// Checks plate, then scoop, then helicopter. If the ball arrives after ResetShots has
			// cleared the flags, it falls into the plain branch.
			if (Singleton.instance.plate_shot) {
				Singleton.instance.plate_shot = false;
				Singleton.instance.plateShot = true;
				Singleton.instance.shot_score = 1;
				Singleton.instance.shotMoving = true;
			} else if (Singleton.instance.scoop_shot) {
				Singleton.instance.scoop_shot = false;
				// Range(4, 7) gives 4, 5 or 6, and 5 becomes 4, so a four is twice as likely as a
				// six.
				Singleton.instance.shot_score = Random.Range (4, 7);
				if(Singleton.instance.shot_score == 5)
					Singleton.instance.shot_score = 4;
				Singleton.instance.scoopShot = true;
			} else if (Singleton.instance.helicopter_shot) {
				Singleton.instance.helicopter_shot = false;
				Singleton.instance.shot_score = Random.Range (4, 7);
				if(Singleton.instance.shot_score == 5)
					Singleton.instance.shot_score = 4;
				Singleton.instance.shotMoving = true;
			} else {
				// Range(1, 6) gives 1 to 5, and 5 becomes 4, so 1, 2 and 3 each come up one time
				// in five, 4 two in five, and 6 never.
				Singleton.instance.shot_score = Random.Range (1, 6);
				if(Singleton.instance.shot_score == 5)
					Singleton.instance.shot_score = 4;
				Singleton.instance.shotMoving = true;
			} 
			// Index 1 is the middle entry of GameData's three-point landing arrays.
			Singleton.instance.shot_point = 1;
			Vector3 ballPos = col.gameObject.transform.position;
			if (Singleton.instance.shot_score == 4 || Singleton.instance.shot_score == 6)
				if(!Singleton.instance.scoopShot)
					BallBehaviour.hitBall = (GameObject) Instantiate(prefab_hitBall, ballPos, Quaternion.identity);
				else
					BallBehaviour.hitBall = (GameObject) Instantiate(prefab_hitBall, ballPos, Quaternion.identity);
			else
				BallBehaviour.hitBall = (GameObject) Instantiate(prefab_hitBall, ballPos, Quaternion.identity);

			// The bowled ball is replaced by the hit ball spawned at its position.
			Destroy (col.gameObject);
		}
	}

	public void Hit(){

		Debug.Log("hit is "+Singleton.instance.hit);
	    // hit stays true after the first press, so further presses do nothing until it is cleared
	    // again.
	    if (!Singleton.instance.hit) {
				Singleton.instance.hit = true;
			//set shot type here
			if (Singleton.instance.type1) {
				// Range(0, 3) gives 0, 1 or 2, one value for each special shot.
				int shotNo = Random.Range (0, 3);
				if (shotNo == 0) {
					//Helicopter Shot
					Singleton.instance.helicopter_shot = true;
					player_anim.SetBool ("helicopter", true);
					StartCoroutine (ResetShots ("helicopter"));
				} else if (shotNo == 1) {
					//Scoop Shot
					Singleton.instance.scoop_shot = true;
					player_anim.SetBool ("Scoop", true);
					StartCoroutine (ResetShots ("Scoop"));
				} else  if(shotNo == 2){
					//Plate Shot
					Singleton.instance.plate_shot = true;
					player_anim.SetBool ("Plate", true);
					StartCoroutine (ResetShots ("Plate"));
				} 
			} else if (Singleton.instance.type2) {
					//Back Foot Shot
					player_anim.SetBool ("backfoot", true);
					StartCoroutine (ResetShots ("backfoot"));
			} else if (Singleton.instance.type3) {
					//Sitting Shot
					player_anim.SetBool ("SittingHit", true);
					StartCoroutine (ResetShots ("SittingHit"));
			} else if (Singleton.instance.type4) {
					//Standing Shot
					StartCoroutine (ResetShots ("StandingHit"));
					player_anim.SetBool ("StandingHit", true);
			}

			// Lets GameData.Update add this shot's runs once the ball has been struck.
			Singleton.instance.count_score = true;
	    }
	}

	/// <summary>
	/// After 1.2 seconds the animator returns to idle at normal speed, and any unused shot flags
	/// are dropped.
	/// </summary>
	IEnumerator ResetShots(string anim){
		yield return new WaitForSeconds (1.2f);
		player_anim.Play ("idle");
		player_anim.SetBool (anim, false);
		player_anim.speed = 1;
		Singleton.instance.plate_shot  = false;
		Singleton.instance.scoop_shot = false;
		Singleton.instance.helicopter_shot = false;
	}
	/// <summary>
	/// Freezes the player's animator when the runs match this pose: Pos1 and Pos2 for a single,
	/// Pos3 for two, Pos4 for three.
	/// </summary>
	public void Pos1(){
		if (Singleton.instance.shot_score == 1) {
			player.GetComponent<Animator> ().speed = 0;
		}



	}
	public void Pos2(){
		if (Singleton.instance.shot_score == 1) {
			player.GetComponent<Animator> ().speed = 0;
		}
	}
	public void Pos3(){
		if (Singleton.instance.shot_score == 2) {
			player.GetComponent<Animator> ().speed = 0;
		}
	}
	public void Pos4(){
		if (Singleton.instance.shot_score == 3) {
			player.GetComponent<Animator> ().speed = 0;
		}
	}
}
