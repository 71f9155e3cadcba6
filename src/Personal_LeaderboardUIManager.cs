/*
 * Keeps the first instance across scene loads and destroys later copies. Hiding moves its
 * RectTransform to (10000, 10000), which Commands' OnScreen treats as off screen.
 */
using UnityEngine;

public class Personal_LeaderboardUIManager : MonoBehaviour
{
    public static Personal_LeaderboardUIManager Instance { get; private set; }

    void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }

    public void HideLeaderBoardUI()
    {
        transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(10000, 10000);
    }
}
