// Stand-in for the Firebase SDK (analytics and messaging, a service not rebuilt): nothing is sent;
// each analytics call is logged. Messaging raises its events only when the host delivers one.
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
	public enum DependencyStatus { Available, UnavailableOther }

	public static class FirebaseApp
	{
		public static DependencyStatus CheckDependencies() { return DependencyStatus.Available; }
		public static Task FixDependenciesAsync() { return Task.CompletedTask; }
	}
}

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public const string EventLogin = "login";
		public const string UserPropertySignUpMethod = "sign_up_method";

		public static void SetAnalyticsCollectionEnabled(bool enabled) { Debug.Log("[analytics] collection enabled: " + enabled); }
		public static void SetUserId(string userId) { Debug.Log("[analytics] user id: " + userId); }
		public static void LogEvent(string name) { Debug.Log("[analytics] event " + name); }
		public static void LogEvent(string name, string parameterName, string parameterValue) { Debug.Log("[analytics] event " + name + " " + parameterName + "=" + parameterValue); }
		public static void SetUserProperty(string name, string property) { Debug.Log("[analytics] user property " + name + "=" + property); }
		public static void SetCurrentScreen(string screenName, string screenClass) { Debug.Log("[analytics] screen " + screenName + " (" + screenClass + ")"); }
	}
}

namespace Firebase.Messaging
{
	public class FirebaseMessage
	{
		public string From;
	}

	public class TokenReceivedEventArgs : EventArgs
	{
		public string Token;
	}

	public class MessageReceivedEventArgs : EventArgs
	{
		public FirebaseMessage Message;
	}

	public static class FirebaseMessaging
	{
		public static event EventHandler<TokenReceivedEventArgs> TokenReceived;
		public static event EventHandler<MessageReceivedEventArgs> MessageReceived;

		/// <summary>The host hands on a registration token and a message, as the service would.</summary>
		public static void Deliver(string token, string from)
		{
			TokenReceived?.Invoke(null, new TokenReceivedEventArgs { Token = token });
			MessageReceived?.Invoke(null, new MessageReceivedEventArgs { Message = new FirebaseMessage { From = from } });
		}
	}
}
