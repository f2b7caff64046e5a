// Stand-in for the scene glue of the KTPlay social/leaderboard SDK (the object named "KTControl" that
// the game finds by name and messages), written for this project to run headless: there is no SDK and
// no network. The leaderboard is kept on this machine in PlayerPrefs "RankList", in the form OpenKTPlay
// reads (PlayerPrefsX: entries joined by '\n', each "nickname;profile image URL;best score"); it holds
// the scores it is given: the player's best (ReportScore, under `playerName`) beside the entries that
// are already there (other players' scores, as a fetch from the SDK's server would have left them).
//   IsLogin          the player is signed in to the SDK (a local account): PlayerPrefs "IsLoginKT" = 1
//   ReportScore(n)   the player's entry keeps the higher of its score and n
//   RequestRankList  hands the board, if there is one, to the game: ClearRankInfoList, then
//                    SetRankListOffline, to each OpenKTPlay component in the scene (the game's list is
//                    replaced by the board, online too)
//   OpenKT           the SDK's community window: there is none here (a log line)
using System;
using System.Collections.Generic;
using UnityEngine;

public class KTControl : MonoBehaviour
{
	/// <summary>The player's nickname on the leaderboard.</summary>
	public string playerName = "Player";

	public void IsLogin()
	{
		PlayerPrefs.SetInt("IsLoginKT", 1);
	}

	public void ReportScore(int score)
	{
		List<string> board = new List<string>(Board());
		int mine = board.FindIndex(e => e.Split(';')[0] == playerName);
		if (mine < 0) board.Add(playerName + ";;" + score);
		else if (Score(board[mine]) < score) board[mine] = playerName + ";;" + score;
		PlayerPrefs.SetString("RankList", string.Join("\n", board.ToArray()));
	}

	public void RequestRankList()
	{
		if (!PlayerPrefs.HasKey("RankList")) return;
		foreach (MonoBehaviour mb in FindObjectsOfType(typeof(MonoBehaviour)))
			if (mb.GetType().Name == "OpenKTPlay")
			{
				mb.SendMessage("ClearRankInfoList");
				mb.SendMessage("SetRankListOffline");
			}
	}

	public void OpenKT()
	{
		Debug.Log("KTControl: OpenKT (the SDK's community window is not in this stand-in)");
	}

	static string[] Board()
	{
		string s = PlayerPrefs.GetString("RankList", "");
		return s.Length == 0 ? new string[0] : s.Split('\n');
	}

	static int Score(string entry)
	{
		string[] f = entry.Split(';');
		int n;
		return f.Length > 2 && int.TryParse(f[2], out n) ? n : 0;
	}
}
