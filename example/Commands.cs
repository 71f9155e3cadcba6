// The start's commands: each line a player's tap or key press (see the README), then two frames run.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each method turns one command line into the same effect a player's tap or key press would have,
/// or prints a note in brackets when the target is not present or active.
/// </summary>
public static class Commands
{
	/// <summary>
	/// Chooses the action by the first word, with rest holding everything after it. Cases that act
	/// fall through to the two frames at the end. wait, show and the not-on-screen message return
	/// before reaching them.
	/// </summary>
	public static void Run(string line)
	{
		string[] word = line.Trim().Split(' ');
		string rest = line.Trim().Substring(word[0].Length).Trim();
		// Level 0 is the menu and any other loaded level counts as the match, so menu-only
		// commands reach the default message there.
		bool menu = Application.loadedLevel == 0;
		switch (word[0])
		{
			case "name":
				// The name command works only while the name panel is active in the hierarchy.
				if (!InputBox.Instance.gameObject.activeInHierarchy) goto default;
				InputField field = InputBox.Instance.ipText.GetComponent<InputField>();
				field.text = rest;
				InputBox.Instance.onClickedInputBox(field);
				break;
			case "matches":
				if (!menu) goto default;
				Scenes.listPanel.SetActive(true);
				break;
			case "open":
				// The number is one-based, so "open 1" taps matchButtons[0]. A number of 0 or one
				// past the list gives null from ElementAtOrDefault and the not-on-screen message.
				// Text that is not a number makes int.Parse throw.
				Tap(menu ? Scenes.matchButtons.ElementAtOrDefault(int.Parse(rest) - 1) : null, input => input.OpenMatch());
				break;
			case "play":
				Tap(menu ? Scenes.playButton : null, input => input.PlayMatch());
				break;
			case "next":
				Tap(menu ? null : Scenes.nextButton, input => input.NextMatch());
				break;
			case "team":
				if (!menu) goto default;
				// The command needs two numbers, the team and the wicket limit. With fewer words,
				// word[1] or word[2] is out of range.
				UnityEngine.Object.FindObjectOfType<UIHandler>().StartTeamMode(int.Parse(word[1]), int.Parse(word[2]));
				break;
			case "hit":
				Input.Press("Frontfoot");
				break;
			case "wait":
				// The seconds go to Host.Run and the method returns, so no extra two frames
				// follow. The invariant culture makes "1.5" parse the same on every machine.
				Host.Run(float.Parse(rest, CultureInfo.InvariantCulture));
				return;
			case "retry":
				Press(board => board.btnRetry, Scenes.retryButtons, board => board.RestartButtonClick());
				break;
			case "home":
				Press(board => board.btnHome, Scenes.homeButtons, board => board.HomeButtonClick());
				break;
			case "close":
				// No game-over panel button is passed for close, so with no board on screen close
				// always prints the not-on-screen message.
				Press(board => board.btnClose, new GameObject[0], board => board.CloseButtonClick());
				break;
			case "board":
				if (!menu) Scenes.stumps.ShowLeaderBoardUI();
				else if (rest == "cwc") Show(CWC_LeaderboardUIManager.Instance, LeaderBoardManager.Instance.m_GetLeaderBoard_CWC);
				else Show(LeaderBoardUIManager.Instance, LeaderBoardManager.Instance.m_GetLeaderBoard);
				break;
			case "buy":
				// One-based like open: "buy 1" is packs[0], and anything past 4 throws.
				InAppManager.Instance.BuyConsumableProductWithId(Scenes.packs[int.Parse(rest) - 1]);
				break;
			case "restore":
				InAppManager.Instance.RestorePurchases();
				break;
			case "offline":
				Application.internetReachability = NetworkReachability.NotReachable;
				break;
			case "online":
				Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
				break;
			case "show":
				// Prints every Text with text and every Image with a sprite whose whole parent
				// chain passes OnScreen, as path: text or path: [sprite name].
				foreach (Component c in UnityEngine.Object.FindObjectsOfType<Component>().Where(c => OnScreen(c.transform)))
				{
					string shown = c is Text label ? label.text : c is Image image && image.sprite != null ? "[" + image.sprite.name + "]" : null;
					if (!string.IsNullOrEmpty(shown)) Host.output("  " + Path(c.transform) + ": " + shown);
				}
				return;
			default:
				Host.output("(" + word[0] + " is not on screen here)");
				return;
		}
		// Two frames pass after each action, so its results are in place before the next command
		// is read.
		Host.Frame();
		Host.Frame();
	}

	/// <summary>
	/// A null button means the button does not belong to this scene. press runs only when the
	/// button exists and is active.
	/// </summary>
	static void Tap(GameObject button, Action<UserInput> press)
	{
		if (button != null && button.activeInHierarchy) press(button.GetComponent<UserInput>());
		else Host.output("(that button is not on screen)");
	}

	static void Show(CWC_LeaderboardUIManager board, Action fetch)
	{
		board.ShowLeaderBoardUI();
		fetch();
	}

	/// <summary>A leaderboard button if a board on screen shows it, else the same button on a game-over panel.</summary>
	static void Press(Func<CWC_LeaderboardUIManager, Button> button, GameObject[] panelButtons, Action<CWC_LeaderboardUIManager> press)
	{
		// The IPL board is tried before the World Cup one. A board counts only when OnScreen
		// accepts it and the requested button is active.
		foreach (CWC_LeaderboardUIManager board in new[] { LeaderBoardUIManager.Instance, CWC_LeaderboardUIManager.Instance })
			if (OnScreen(board.transform) && button(board).gameObject.activeInHierarchy)
			{
				press(board);
				return;
			}
		// When a game-over panel button stands in for the board's button, the press still goes to
		// the IPL board's handler.
		if (panelButtons.Any(b => b.activeInHierarchy)) press(LeaderBoardUIManager.Instance);
		else Host.output("(that button is not on screen)");
	}

	/// <summary>
	/// A RectTransform anywhere up the chain with x at 5000 or more either way marks the object off
	/// screen. The 10000 used by HideLeaderBoardUI is such a case. Only x is checked.
	/// </summary>
	static bool OnScreen(Transform t)
	{
		for (; t != null; t = t.parent)
			if (t is RectTransform r && Math.Abs(r.anchoredPosition.x) >= 5000) return false;
		return true;
	}

	/// <summary>
	/// Builds the slash-joined path from the root, for example panel_mode2/match1/MatchId.
	/// </summary>
	static string Path(Transform t)
	{
		return t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name;
	}
}
