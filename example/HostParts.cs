// The host's part of the match scene, which Unity's physics and animation clips do in the real game:
// a bowled ball flies on its line, and the bat's trigger is live while a shot animation runs.
using System.Linq;
using UnityEngine;

public class BallFlight : MonoBehaviour
{
	public Vector3 velocity;

	void FixedUpdate()
	{
		transform.position = transform.position + velocity * Time.deltaTime;
	}
}

public class BatSwing : MonoBehaviour
{
	static readonly string[] shots = { "helicopter", "Scoop", "Plate", "backfoot", "SittingHit", "StandingHit" };

	void FixedUpdate()
	{
		Animator swing = GetComponent<Hitter>().player_anim;
		GetComponent<BoxCollider2D>().enabled = shots.Any(swing.GetBool);
	}
}
