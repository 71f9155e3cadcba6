/*
 * Sets up Firebase Analytics once for the game and records screens, team and user properties.
 * Awake keeps one persistent instance. If the network is reachable, that instance checks Firebase
 * dependencies and enables collection, directly or after FixDependenciesAsync resolves them. It
 * then logs a login event and sets the sign-up property. Start subscribes to messaging token and
 * message events, which only log.
 */
using Firebase;
using Firebase.Analytics;
using Firebase.Messaging;
using UnityEngine;

public class FirebaseManager : MonoBehaviour {
    public static FirebaseManager Instance;

    /// <summary>
    /// Starts as UnavailableOther and only means something after BasicSetup overwrites it with
    /// CheckDependencies.
    /// </summary>
    private DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;

    private void Awake() {
        InstantiateController();
        // A copy being destroyed stops here, so setup and the startup analytics calls run only on
        // the kept instance.
        if (Instance != this) return;
        BasicSetup();
        // These run as soon as BasicSetup returns, without waiting for the asynchronous dependency
        // fix.
        SetAnalyticsLoginEvent();
        SetSignUpUserProperty();
    }

    public void  Start() {
        FirebaseMessaging.TokenReceived += OnTokenReceived;
        FirebaseMessaging.MessageReceived += OnMessageReceived;
    }

    public void OnTokenReceived(object sender, TokenReceivedEventArgs token) {
        Debug.Log("Received Registration Token: " + token.Token);
    }

    public void OnMessageReceived(object sender, MessageReceivedEventArgs e) {
        Debug.Log("Received a new message from: " + e.Message.From);
    }


    /// <summary>
    /// The first instance claims Instance and survives scene loads; a later copy destroys its own
    /// GameObject. Destroy takes effect at the end of the frame, so Awake returns on that copy.
    /// </summary>
    private void InstantiateController() {
        if (Instance == null) {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        } else {
            if (this != Instance) {
                Destroy(this.gameObject);
            }
        }
    }

    private void BasicSetup() {
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            Debug.Log("public virtual void Start show");
            // With no reachable network, neither the dependency check nor InitializeFirebase runs.
            dependencyStatus = FirebaseApp.CheckDependencies();
            if (dependencyStatus != DependencyStatus.Available) {
                // The continuation checks again and enables collection only if dependencies are
                // now available; otherwise it logs the status still reported.
                FirebaseApp.FixDependenciesAsync().ContinueWith(task => {
                    dependencyStatus = FirebaseApp.CheckDependencies();
                    if (dependencyStatus == DependencyStatus.Available) {
                        InitializeFirebase();
                    } else {
                        Debug.LogError(
                            "Could not resolve all Firebase dependencies: " + dependencyStatus);
                    }
                });
            } else {
                InitializeFirebase();
            }

        } else {
            Debug.Log("Network NotReachable");
        }

    }

    private void InitializeFirebase() {
        Debug.Log("Enabling data collection.");
        FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
    }

    public void SetUserId(string userName) {
        FirebaseAnalytics.SetUserId(userName);
    }

    public void SetAnalyticsLoginEvent() {
        Debug.Log("Logging a login event.");

        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLogin);
    }

    public void SetSignUpUserProperty() {
        FirebaseAnalytics.SetUserProperty(
                       FirebaseAnalytics.UserPropertySignUpMethod,
                       "Custom Login");

    }

    public  void SetActiveScreenProperty(string screenName) {
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            string ActiveScreenName = "ActiveScreenName";
            FirebaseAnalytics.SetUserProperty(
                           ActiveScreenName,
                           screenName);

            Debug.Log("Logging a LogUserProperty.- " + ActiveScreenName + " - " + screenName);
        }
    }

    public void SetActiveScreenTeamProperty(string teamName) {
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            string appTeamName = "ActiveTeam";
            FirebaseAnalytics.SetUserProperty(
                           appTeamName,
                           teamName);

            Debug.Log("Logging a LogUserProperty.- " + appTeamName + " - " + teamName);
        }
    }



    public void SetCurrentScreenEvent(string screenName) {
        // Sets the screen name with a fixed screen class string, whatever the network state.
        FirebaseAnalytics.SetCurrentScreen(
              screenName,
              "Stumps.cs");
    }

    public void SetCurrentScreenCustomEvent(string screenName) {
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            string activeEventName = "Active_Screen";
            string activeEventParameter = "active_screen";
            // Logs an Active_Screen event with one parameter, active_screen, set to screenName.
            FirebaseAnalytics.LogEvent(activeEventName,
                activeEventParameter,
                screenName);

            Debug.Log("Logging a login event. - " + activeEventParameter + activeEventName + screenName);

        }
    }

}
