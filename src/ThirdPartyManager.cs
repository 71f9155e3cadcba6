/*
 * Keeps one lasting instance and counts rate-us requests in the shared DataGame, so the count
 * persists across scenes.
 */
using UnityEngine;

public class ThirdPartyManager : MonoBehaviour {
	public static ThirdPartyManager Instance;
	public DataGame dataGame;
	public GameObject rateUsPopUp;

	void Awake() {
		if(Instance==null) {
			Instance=this;
			DontDestroyOnLoad(gameObject);
		}
		else if(this!= Instance) {
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Shows the rate-us pop-up on every rateUsCount-th call.
	/// </summary>
	public void ShowNativeRateUsPopUp() {
		dataGame.rateUsCurentCount += 1;
		// With rateUsCount 2, as Scenes sets it, the first call reaches 1 and the second reaches
		// 2, shows the pop-up and resets the count to 0.
		if (dataGame.rateUsCurentCount >= dataGame.rateUsCount) {
			dataGame.rateUsCurentCount = 0;
			Debug.Log ("ShowNativeRateUsPopUp");
			rateUsPopUp.SetActive(true);
		}
	}
}
