/*
 * Submits scores to, and fetches leaderboards from, two pairs of server endpoints, the default
 * pair and the CWC pair, and hands the parsed rows to the matching UI manager singleton. Each
 * public m_ method only starts a coroutine. The coroutine reads the device id, player name and key
 * from PlayerPrefs, builds a SHA-1 hash, and posts a JSON body with WWW to the endpoint plus a
 * timestamp query. On a network error or a false "result" flag it asks the UI for dummy data.
 * Otherwise it copies a fixed number of Team/Score rows into a LeaderBoardData array, assigns that
 * array to the UI manager, and then calls setLeaderBoardData.
 */
using System.Collections;
using System.Collections.Generic ;
using UnityEngine;
using UnityEngine.UI;
using System ;


using System.Security;

using System.Text;

using System.Security.Cryptography;




using Random = UnityEngine.Random;
using System.Linq;
using SimpleJSON;

public class LeaderBoardManager : MonoBehaviour
{


    /// <summary>
    /// Set by the first instance to run Awake and kept across scene loads; any later copy destroys
    /// itself, so callers always reach the first object.
    /// </summary>
    public static LeaderBoardManager Instance { get; private set; }

    [SerializeField]
    public DataGame dataGame ;
   

    /// <summary>
    /// The coroutines append "?unq=&lt;timestamp&gt;" directly to this URL and the other link_
    /// values, so each must be a bare URL with no query string of its own.
    /// </summary>
    public string link_get_leaderboard;
    public string link_update_score;
    string m_uID;
    public string m_userName;

    public string link_get_leaderboard_CWC;
    public string link_update_score_CWC;
    public string link_get_leaderboard_personal;

    /// <summary>
    /// Prefixes added to Debug.Log messages so the console output for each kind of request can be
    /// filtered.
    /// </summary>
    string filterStrUpdateScore = "UpdateScore";
    string filterStrGetLB = "Get Leaderboard";


    /// <summary>
    /// The exact number of rows read from every default-board response; the result array is sized
    /// and filled to this count whatever length the server's leaderboard array has.
    /// </summary>
    public int ipl_totalCount = 8;
    /// <summary>
    /// Row count for the CWC boards, used the same way by GetLeaderBoard_CWC and SubmitScore_CWC.
    /// </summary>
    public int cwc_totalCount = 18;

    public int personal_totalCount = 11;

    void Awake()
    {
        if (Instance != null)
        {
            // Destroys the whole duplicate GameObject, not just this component, so nothing else on
            // that object survives either.
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }



    private string FirstCharToUpper(string input)
    {
        // ToTitleCase uses the current culture. It upper-cases the first letter of each word and
        // lower-cases the rest, so "new zealand" becomes "New Zealand". Words written entirely in
        // capitals, such as "INDIA", are left unchanged.
        return System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(input);

       
    }



    /// <summary>
    /// Entry point for the default board; the score stays a string all the way, so the exact text
    /// given here is both hashed and sent.
    /// </summary>
    public void m_SubmitScore(string myScore,string myTeam)
    {

        StartCoroutine(SubmitScore(myScore, myTeam));
    }


    IEnumerator SubmitScore(string myScore,string myTeam)
    {

        // The hash covers the same score text that goes into the "score" field, joined with the
        // stored key. A score passed as "120" with key K is hashed as "120K".
        string m_hash_key = GetHashKey(myScore, PlayerPrefs.GetString("m_key"));
        string m_did = PlayerPrefs.GetString("m_did");
        string m_name = PlayerPrefs.GetString("m_pname");



        string teamName = FirstCharToUpper(myTeam);
        // Gives 18 digits of local time, the last four being fractions of a second. Used as the
        // unq query value so that successive request URLs differ.
        string m_timeStamp = DateTime.Now.ToString("yyyyMMddHHmmssffff");//25032017110623



        Debug.Log("hash  :  " + m_hash_key);


        JSONObject jsonString = new JSONObject();
        jsonString.AddField("dId", m_did);
        jsonString.AddField("hash", m_hash_key);
        jsonString.AddField("score", myScore);
        jsonString.AddField("pName", m_name);
        jsonString.AddField("tName", teamName);

        Debug.Log(filterStrUpdateScore+"  link_update_score jsonString: "+ jsonString);
        string myUrl = link_update_score+"?unq="+ m_timeStamp;

        Debug.Log("myUrl--------update_score  : "+ myUrl);


        // Passing a byte body to WWW makes the request a POST carrying the UTF-8 JSON text.
        byte[] pData = Encoding.UTF8.GetBytes(jsonString.ToString());

        WWW request = new WWW(myUrl,pData);



        // Suspends the coroutine until the download finishes; error and text are only read after
        // this.
        yield return request;
        // A non-null error covers transport and HTTP failures; the UI then shows its placeholder
        // data instead of server rows.
        if (request.error != null)
        {
            Debug.Log(filterStrUpdateScore+"  update_score   request error: " + request.error);

            LeaderBoardUIManager.Instance.dummyLeaderBoardData();

        }
        else
        {

            Debug.Log(filterStrUpdateScore + "******************score update success*******************"+ request.text);

            Debug.Log(request.text);


            var N = JSON.Parse(request.text);

            // A missing or non-true "result" also falls through to the dummy data, even when the
            // request itself succeeded.
            bool myFlag = N["result"].AsBool;
            if (myFlag)
            {

                LeaderBoardData[] m_arrLeaderBoardData = new LeaderBoardData[ipl_totalCount];
              
                LeaderBoardData dataLBoard = null;

                for (int i=0; i<ipl_totalCount; i++)
                {

                    // Team and Score are both kept as strings; no numeric conversion happens here,
                    // so the server's formatting reaches the UI unchanged.
                    string tName = N["data"]["leaderboard"][i]["Team"].Value;
                    string m_score = N["data"]["leaderboard"][i]["Score"].Value;

                    dataLBoard = new LeaderBoardData();
                    dataLBoard.teamScore = m_score;
                    dataLBoard.teamFlagName = tName;

                    m_arrLeaderBoardData[i] = dataLBoard;



                }

                // The array is assigned before setLeaderBoardData is called, so the UI manager
                // already holds the new rows when it is asked to display them.
                LeaderBoardUIManager.Instance.arrLeaderBoardData = m_arrLeaderBoardData;


                Debug.Log("arrLeaderBoardData"+ m_arrLeaderBoardData.Length);

                // Passes the player's submitted score and the team exactly as given (not
                // title-cased), with false; the fetch-only path passes empty strings and true
                // instead.
                LeaderBoardUIManager.Instance.setLeaderBoardData(myScore, myTeam, false) ;




            }
            else
            {

                LeaderBoardUIManager.Instance.dummyLeaderBoardData();

            }




        }


    }


    /// <summary>
    /// Returns the SHA-1 of the ASCII bytes of score followed by key, written as 40 lowercase hex
    /// digits with BitConverter's dashes removed. ASCIIEncoding turns any non-ASCII character into
    /// '?' before hashing.
    /// </summary>
    string GetHashKey(string score, string key)
    {

        Debug.Log("score  :  " + score);

        string m_data = score + key;

        //Initialize a new instance of the ASCIIEncoding
        // class to convert the input string to an array of bytes.
        ASCIIEncoding encoding = new ASCIIEncoding();


        //Pass the array of bytes containing the original string
        // to the ComputeHash method of the SHA1Managed class.
        SHA1Managed sha1 = new SHA1Managed();
        byte[] result = sha1.ComputeHash(encoding.GetBytes(m_data));


        // Convert the array of bytes returned from the ComputeHash method
        // to a lowercase hexadecimal string.
        string hashKey = BitConverter.ToString(result).Replace("-", String.Empty).ToLowerInvariant();
        Debug.Log("str  :  " + hashKey);
        return hashKey;


    }

    /// <summary>
    /// Same hashing as GetHashKey but over the key alone, so every leaderboard fetch from a device
    /// sends the same hash while the stored key is unchanged.
    /// </summary>
    string GetHashKeyForGetLB(string key)
    {

        //Initialize a new instance of the ASCIIEncoding
        // class to convert the input string to an array of bytes.
        ASCIIEncoding encoding = new ASCIIEncoding();


        //Pass the array of bytes containing the original string
        // to the ComputeHash method of the SHA1Managed class.
        SHA1Managed sha1 = new SHA1Managed();
        byte[] result = sha1.ComputeHash(encoding.GetBytes(key));


        // Convert the array of bytes returned from the ComputeHash method
        // to a lowercase hexadecimal string.
        string hashKey = BitConverter.ToString(result).Replace("-", String.Empty).ToLowerInvariant();
        Debug.Log("str  :  " + hashKey);
        return hashKey;


    }




    /// <summary>
    /// Fetches the default board without submitting anything; the result goes to
    /// LeaderBoardUIManager.
    /// </summary>
    public void m_GetLeaderBoard()
    {

        StartCoroutine(GetLeaderBoard());
    }


    IEnumerator GetLeaderBoard()
    {

        // No score is involved in a fetch, so only the key is hashed.
        string m_hash_key = GetHashKeyForGetLB( PlayerPrefs.GetString("m_key"));
        string m_did = PlayerPrefs.GetString("m_did");
        string m_name = PlayerPrefs.GetString("m_pname");



        string m_timeStamp = DateTime.Now.ToString("yyyyMMddHHmmssffff");//25032017110623



        Debug.Log("hash  :  " + m_hash_key);

        Debug.Log("m_timeStamp  :  " + m_timeStamp);


        // Unlike the submit body, this one has no "score" or "tName" field.
        JSONObject jsonString = new JSONObject();
        jsonString.AddField("dId", m_did);
        jsonString.AddField("hash", m_hash_key);
        jsonString.AddField("pName", m_name);


        Debug.Log(filterStrGetLB+"  link_get_leaderboard jsonString: " + jsonString);
        string myUrl = link_get_leaderboard + "?unq=" + m_timeStamp;

        Debug.Log("myUrl--------GetLeaderBoard  : " + myUrl);


        byte[] pData = Encoding.UTF8.GetBytes(jsonString.ToString());

        WWW request = new WWW(myUrl, pData);



        yield return request;
        if (request.error != null)
        {
            Debug.Log(filterStrUpdateScore + "  GetLeaderBoard   request error: " + request.error);

            LeaderBoardUIManager.Instance.dummyLeaderBoardData();
        }
        else
        {

            Debug.Log(filterStrUpdateScore + "******************GetLeaderBoard success*******************" + request.text);


            var N = JSON.Parse(request.text);

            bool myFlag = N["result"].AsBool;
            if (myFlag)
            {

                // Parsing matches SubmitScore: ipl_totalCount rows of Team and Score taken in
                // server order.
                LeaderBoardData[] m_arrLeaderBoardData = new LeaderBoardData[ipl_totalCount];

                LeaderBoardData dataLBoard = null;

                for (int i = 0; i < ipl_totalCount; i++)
                {

                    string tName = N["data"]["leaderboard"][i]["Team"].Value;
                    string m_score = N["data"]["leaderboard"][i]["Score"].Value;

                    dataLBoard = new LeaderBoardData();
                    dataLBoard.teamScore = m_score;
                    dataLBoard.teamFlagName = tName;

                    m_arrLeaderBoardData[i] = dataLBoard;



                }


                LeaderBoardUIManager.Instance.arrLeaderBoardData = m_arrLeaderBoardData;

                Debug.Log("arrLeaderBoardData" + m_arrLeaderBoardData.Length);

                // Empty strings and true tell the UI there is no player score to go with these
                // rows.
                LeaderBoardUIManager.Instance.setLeaderBoardData(string.Empty, string.Empty, true);



            }
            else
            {

                LeaderBoardUIManager.Instance.dummyLeaderBoardData();

            }




        }


    }


    /// <summary>
    /// CWC counterpart of m_GetLeaderBoard. It posts to link_get_leaderboard_CWC, reads
    /// cwc_totalCount rows and reports to CWC_LeaderboardUIManager.
    /// </summary>
    public void m_GetLeaderBoard_CWC()
    {

        StartCoroutine(GetLeaderBoard_CWC());
    }
    IEnumerator GetLeaderBoard_CWC()
    {

        // The hash is built exactly as for the default fetch, so the same value is sent to both
        // boards.
        string m_hash_key = GetHashKeyForGetLB(PlayerPrefs.GetString("m_key"));
        string m_did = PlayerPrefs.GetString("m_did");
        string m_name = PlayerPrefs.GetString("m_pname");



        string m_timeStamp = DateTime.Now.ToString("yyyyMMddHHmmssffff");//25032017110623



        Debug.Log("hash  :  " + m_hash_key);

        Debug.Log("m_timeStamp  :  " + m_timeStamp);


        JSONObject jsonString = new JSONObject();
        jsonString.AddField("dId", m_did);
        jsonString.AddField("hash", m_hash_key);
        jsonString.AddField("pName", m_name);


        Debug.Log(filterStrGetLB + "  link_get_leaderboard jsonString: " + jsonString);
        string myUrl = link_get_leaderboard_CWC + "?unq=" + m_timeStamp;

        Debug.Log("myUrl--------GetLeaderBoard  : " + myUrl);


        byte[] pData = Encoding.UTF8.GetBytes(jsonString.ToString());

        WWW request = new WWW(myUrl, pData);



        yield return request;
        if (request.error != null)
        {
            Debug.Log(filterStrUpdateScore + "  GetLeaderBoard   request error: " + request.error);

            // All CWC outcomes, errors included, are routed to CWC_LeaderboardUIManager and never
            // to the default UI manager.
            CWC_LeaderboardUIManager.Instance.dummyLeaderBoardData();
        }
        else
        {

            Debug.Log(filterStrUpdateScore + "******************GetLeaderBoard success*******************" + request.text);


            var N = JSON.Parse(request.text);

            bool myFlag = N["result"].AsBool;
            if (myFlag)
            {

                // Sized by cwc_totalCount, so this board always holds that many entries.
                LeaderBoardData[] m_arrLeaderBoardData = new LeaderBoardData[cwc_totalCount];

                LeaderBoardData dataLBoard = null;

                for (int i = 0; i < cwc_totalCount; i++)
                {

                    string tName = N["data"]["leaderboard"][i]["Team"].Value;
                    string m_score = N["data"]["leaderboard"][i]["Score"].Value;

                    dataLBoard = new LeaderBoardData();
                    dataLBoard.teamScore = m_score;
                    dataLBoard.teamFlagName = tName;

                    m_arrLeaderBoardData[i] = dataLBoard;



                }


                CWC_LeaderboardUIManager.Instance.arrLeaderBoardData = m_arrLeaderBoardData;

                Debug.Log("arrLeaderBoardData" + m_arrLeaderBoardData.Length);

                CWC_LeaderboardUIManager.Instance.setLeaderBoardData(string.Empty, string.Empty, true);



            }
            else
            {

                CWC_LeaderboardUIManager.Instance.dummyLeaderBoardData();

            }




        }


    }
    /// <summary>
    /// CWC counterpart of m_SubmitScore, with the same hashing and body but the CWC endpoint and UI
    /// manager.
    /// </summary>
    public void m_SubmitScore_CWC(string myScore, string myTeam)
    {

        StartCoroutine(SubmitScore_CWC(myScore, myTeam));
    }


    IEnumerator SubmitScore_CWC(string myScore, string myTeam)
    {

        // Score and key are hashed together here, as in SubmitScore.
        string m_hash_key = GetHashKey(myScore, PlayerPrefs.GetString("m_key"));
        string m_did = PlayerPrefs.GetString("m_did");
        string m_name = PlayerPrefs.GetString("m_pname");



        string teamName = FirstCharToUpper(myTeam);
        string m_timeStamp = DateTime.Now.ToString("yyyyMMddHHmmssffff");//25032017110623



        Debug.Log("hash  :  " + m_hash_key);


        JSONObject jsonString = new JSONObject();
        jsonString.AddField("dId", m_did);
        jsonString.AddField("hash", m_hash_key);
        jsonString.AddField("score", myScore);
        jsonString.AddField("pName", m_name);
        jsonString.AddField("tName", teamName);

        Debug.Log(filterStrUpdateScore + "  link_update_score jsonString: " + jsonString);
        // Only the base URL differs from SubmitScore; the body and query are built the same way.
        string myUrl = link_update_score_CWC + "?unq=" + m_timeStamp;

        Debug.Log("myUrl--------update_score  : " + myUrl);


        byte[] pData = Encoding.UTF8.GetBytes(jsonString.ToString());

        WWW request = new WWW(myUrl, pData);



        yield return request;
        if (request.error != null)
        {
            Debug.Log(filterStrUpdateScore + "  update_score   request error: " + request.error);

            CWC_LeaderboardUIManager.Instance.dummyLeaderBoardData();

        }
        else
        {

            Debug.Log(filterStrUpdateScore + "******************score update success*******************" + request.text);

            Debug.Log(request.text);


            var N = JSON.Parse(request.text);

            bool myFlag = N["result"].AsBool;
            if (myFlag)
            {

                LeaderBoardData[] m_arrLeaderBoardData = new LeaderBoardData[cwc_totalCount];

                LeaderBoardData dataLBoard = null;

                for (int i = 0; i < cwc_totalCount; i++)
                {

                    string tName = N["data"]["leaderboard"][i]["Team"].Value;
                    string m_score = N["data"]["leaderboard"][i]["Score"].Value;

                    dataLBoard = new LeaderBoardData();
                    dataLBoard.teamScore = m_score;
                    dataLBoard.teamFlagName = tName;

                    m_arrLeaderBoardData[i] = dataLBoard;



                }

                CWC_LeaderboardUIManager.Instance.arrLeaderBoardData = m_arrLeaderBoardData;


                Debug.Log("arrLeaderBoardData" + m_arrLeaderBoardData.Length);

                // As on the default board, the raw score and team go to the UI with false after
                // the array is in place.
                CWC_LeaderboardUIManager.Instance.setLeaderBoardData(myScore, myTeam, false);




            }
            else
            {

                CWC_LeaderboardUIManager.Instance.dummyLeaderBoardData();

            }




        }


    }








}
