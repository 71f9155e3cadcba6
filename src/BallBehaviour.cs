/*
 * Runs the bowling loop. Start schedules the first delivery after one second. Update waits for the
 * shared `Singleton.startBall` flag, which `BehindWicket` sets once a ball reaches the keeper; it
 * then resets the per-delivery state and schedules `Bowl` again. `Bowl` counts the ball, rolls the
 * over after six deliveries, picks one of four delivery types at random, spawns the ball a second
 * later and places a pitch marker that is destroyed three seconds after that. In a top match with
 * no balls left, it saves coins and shows the losing game-over panel instead.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class BallBehaviour : MonoBehaviour {

    public int bowl_speed;
    /// <summary>
    /// Static, so the latest thrown ball is shared by every instance and reachable as
    /// `BallBehaviour.ball`; each delivery overwrites it.
    /// </summary>
    public static GameObject ball, hitBall;
    public GameObject hitter, player, dummy_player;
    public Animator stump_anim, player_anim;
    public GameObject[] ballPrefab = new GameObject[6];
    public GameObject marker_prefab, marker;
    /// <summary>
    /// X positions for the pitch marker, indexed by the same `j` that picks the ball prefab, so
    /// each prefab gets its matching marker spot.
    /// </summary>
    public float[] marker_pos = new float[7];
    public GameObject panel_gameOver;  
    public GameObject[] scoreText_list = new GameObject[6];
    public Text txt_balls;
    
    //---------------------------------------------------------------------------------------------------

    // Use this for initialization
    void Start () {
        player_anim = GameData.Player.GetComponent<Animator>();
        Singleton.instance.hit = false;
        Invoke("Bowl", 1f);
        bowl_speed = 20;
        // Shows completed overs and the balls of the current over, e.g. 12 overs and 3 balls as "12.3".
        txt_balls.text = "" + Singleton.instance.noOfOvers + "." + Singleton.instance.noOfBalls;
    }

    // Update is called once per frame
    void Update () {

        // Clearing `startBall` at the end makes this block run once per delivery rather than on
        // every frame.
        if (Singleton.instance.startBall && !Singleton.instance.game_over) {
            Singleton.instance.bowling = true;          
            Singleton.instance.shot_score = 0;
            Singleton.instance.startBall = true;
            Singleton.instance.hit = false;
            // All four type flags are cleared here so that only the one `Bowl` chooses is true
            // during the delivery.
            Singleton.instance.type1 = false;
            Singleton.instance.type2 = false;
            Singleton.instance.type3 = false;
            Singleton.instance.type4 = false;
            stump_anim.SetBool("out", false);
            Invoke("Bowl", 1f);
            Singleton.instance.startBall = false;
            
        }
    }

    //---------------------------------------------------------------------------------------------------

    void Bowl()
    {
        // The check comes before the decrement, so the ball that brings `balls_left` to zero is
        // still bowled; outside a top match the count keeps dropping below zero.
        if (Singleton.instance.balls_left == 0 && Singleton.instance.isThisTopMatch == true)
        {
            player_anim.StopPlayback();
            PlayerPrefs.SetInt("coins", GameData.coins);
            Invoke("GameOver", 1f);
            return;
        }
        Singleton.instance.bowling = true;
        Singleton.instance.balls_left--;
        
        // The over rolls at the start of the seventh delivery. For example, after "2.6" the next
        // `Bowl` sets 0 balls and 3 overs, then increments and shows "3.1"; the over's score strip
        // is cleared at the same time.
        if (Singleton.instance.noOfBalls == 6)
        {
            Singleton.instance.noOfBalls = 0;
            Singleton.instance.noOfOvers++;
            Singleton.instance.score_list.Clear();

            for(int j=0 ; j < 6 ; j++)
            {
                scoreText_list[j].SetActive(false);
            }
        }
        Singleton.instance.noOfBalls++;
        txt_balls.text = "" + Singleton.instance.noOfOvers + "." + (Singleton.instance.noOfBalls);

        // With integer arguments `Random.Range` excludes its upper bound, so `i` is 0 to 3 and
        // each branch picks `j` from an adjacent pair: 0-1, 2-3, 4-5 or 6-7.
        int i= Random.Range(0, 4);        
        if (i == 0)
        {
            Singleton.instance.type1 = true;
            int j = Random.Range(0, 2);
            StartCoroutine(ThrowBall(ballPrefab[j]));
            // The marker appears immediately, while `ThrowBall` spawns the ball only after its
            // one-second wait.
            marker = (GameObject)Instantiate(marker_prefab, new Vector2(marker_pos[j], -3.48f), Quaternion.identity);
        }
        else if (i == 1)
        {
            Singleton.instance.type2 = true;
            int j = Random.Range(2, 4);
            StartCoroutine(ThrowBall(ballPrefab[j]));
            marker = (GameObject)Instantiate(marker_prefab, new Vector2(marker_pos[j], -3.48f), Quaternion.identity);
        }
        else if (i == 2)
        {
            Singleton.instance.type3 = true;
            int j = Random.Range(4, 6);
            StartCoroutine(ThrowBall(ballPrefab[j]));
            marker = (GameObject)Instantiate(marker_prefab, new Vector2(marker_pos[j], -3.48f), Quaternion.identity);
        }
        else if (i == 3)
        {
            Singleton.instance.type4 = true;
            int j = Random.Range(6, 8);
            StartCoroutine(ThrowBall(ballPrefab[j]));
            marker = (GameObject)Instantiate(marker_prefab, new Vector2(marker_pos[j], -3.48f), Quaternion.identity);
        }

        // The field holds only the newest marker, but each coroutine keeps its own reference, so
        // each marker is destroyed three seconds after it was made.
        StartCoroutine(DestroyMarker(marker));       
    }

    //---------------------------------------------------------------------------------------------------
    void GameOver()
    {
        Debug.Log("BallBehaviour GameOver ");
        // `FindChild` looks these up by name, so the panel must contain a child named "panel" that
        // holds "Win", "Loose", "btn_next" and "btn_restart".
        panel_gameOver.transform.FindChild("panel").FindChild("Win").gameObject.SetActive(false);
        panel_gameOver.transform.FindChild("panel").FindChild("Loose").gameObject.SetActive(true);
        panel_gameOver.transform.FindChild("panel").FindChild("btn_next").gameObject.SetActive(false);
        panel_gameOver.transform.FindChild("panel").FindChild("btn_restart").gameObject.SetActive(true);
        panel_gameOver.SetActive(true);
        
    }

    //-------------------------------------------------------------------------------------------------
    IEnumerator DestroyMarker(GameObject obj)
    {
        yield return new WaitForSeconds(3f);
         Destroy(obj);

    }
    
    //-------------------------------------------------------------------------------------------------
    IEnumerator ThrowBall(GameObject obj)
    {
        yield return new WaitForSeconds(1f);
        // Every delivery spawns at the same point (10, 1.8, 0).
        ball = (GameObject)Instantiate(obj, new Vector3(10, 1.8f, 0), Quaternion.identity);   
               
    }
}
