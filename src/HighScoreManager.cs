/*
 * Keeps local score tables in PlayerPrefs and forwards scores and achievements to online services.
 * A table is keyed by leaderboardName: TotalPlayer+name holds the count, and
 * PlayerName/PlayerScore+name+n hold entries numbered from 1. saveHighScore merges the new score
 * with the stored ones through SubmitScore, sorts them highest first, keeps at most MaxRecords and
 * rewrites the keys. displayHighScore reads and sorts the same way. Both share static lists,
 * counters and display strings, so calls must not overlap.
 */
using UnityEngine;
using System.Collections;
using Prime31;
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public struct PlayerData
{
	public int Score;
	public string Name;
	
	public class PlayerComparerByScore : IComparer<PlayerData>
	{
		public int Compare(PlayerData x, PlayerData y)
		{
			// Subtraction gives ascending order: for 30 and 50 it returns -20, so 30 sorts first.
			// Callers reverse the list afterwards to get highest first.
			return x.Score - y.Score;
		}
	}
}

/// <summary>
/// Collects entries in insertion order. GetEventsList hands out the list itself, so sorting the
/// result reorders the list held here.
/// </summary>
public class SubmitScore 
{
	PlayerData playerData;
	private List<PlayerData>submitScore=new List<PlayerData>();


	
	public void SetData(string PlayerName,int PlayerScore)
	{
		playerData=new PlayerData();
		playerData.Name=PlayerName;
		playerData.Score=PlayerScore;
		submitScore.Add(playerData);
	}
	public List<PlayerData> GetEventsList ()
	{
		return submitScore;
	}
}
public class HighScoreManager : MonoBehaviour
{


	/// <summary>
	/// After each save or display, this points at the list of the latest SubmitScore, replacing the
	/// previous list.
	/// </summary>
	public static List<PlayerData> playerData = new List<PlayerData>();
	public static string  stringToShow1;
	public static string stringToShow2;
	/// <summary>
	/// Caps the entries that saveHighScore keeps, for every table. setMaxNoOfRecords changes it.
	/// </summary>
	public static int MaxRecords = 5;
	public static int i;
	public static List<int> myInts;
	public static List<string> myStrs;
	public static int cnt=0;
	public static SubmitScore score;


	static Action<bool> ai;
	/// <summary>
	/// The handlers are removed in OnDisable, so they log only while the component is enabled.
	/// </summary>
	void OnEnable()
	{
		GPGManager.loadScoresFailedEvent+=HandleloadScoresFailedEvent;
		GPGManager.loadScoresSucceededEvent+=HandleloadScoresSucceededEvent;	
		GPGManager.authenticationSucceededEvent+=HandleauthenticationSucceededEvent;
		GPGManager.authenticationFailedEvent+=HandleauthenticationFailedEvent;
		
	}
	
	void HandleauthenticationFailedEvent (string obj)
	{
		Debug.Log(  "auth Failed"+obj);
	}
	void HandleauthenticationSucceededEvent (string obj)
	{
		Debug.Log(  "Succss Sign IN"+obj);
	}
	void OnDisable()
	{
		GPGManager.loadScoresFailedEvent-=HandleloadScoresFailedEvent;
		GPGManager.loadScoresSucceededEvent-=HandleloadScoresSucceededEvent;
		GPGManager.authenticationSucceededEvent-=HandleauthenticationSucceededEvent;
		GPGManager.authenticationFailedEvent-=HandleauthenticationFailedEvent;
	}
	void HandleloadScoresSucceededEvent (List<GPGScore> obj)
	{
		Debug.Log(  "Score Load Success:");
	}
	
	void HandleloadScoresFailedEvent (string arg1, string arg2)
	{
		Debug.Log( "SCORE LOADING FAILED!!"+arg1+arg2);
	}
	
	public static void setMaxNoOfRecords(int maxNoOfRecords)
	{
		MaxRecords = maxNoOfRecords;
	}
	
	public static void resetHighScore(string leaderboardName)
	{
		// Deletes entries 1 through the stored count, then the count key, and clears the in-memory
		// list. A missing or empty name leaves everything untouched.
		if(!PlayerPrefs.HasKey("TotalPlayer" + leaderboardName) || leaderboardName == String.Empty)
		{
			print("leaderboard not found");
			return;
		}
		int NoOfRec = PlayerPrefs.GetInt("TotalPlayer" + leaderboardName);
		if(NoOfRec != 0)
		{
			for(i = 0; i < NoOfRec; i++)
			{
				PlayerPrefs.DeleteKey("PlayerName" + leaderboardName + (i+1).ToString());
				PlayerPrefs.DeleteKey("PlayerScore" + leaderboardName + (i+1).ToString());
			}
			PlayerPrefs.DeleteKey("TotalPlayer" + leaderboardName);
		}	
		playerData.Clear ();
	}
	
	public static void saveHighScore(int scoreToSubmit, string leaderboardName)
	{
		print (scoreToSubmit+" dfsfsdf");
		// Submits the score with an empty player name.
		saveHighScore(scoreToSubmit, String.Empty, leaderboardName);
		
	}
	public static void saveHighScore(int scoreToSubmit, string playerNameToSubmit, string leaderboardName)
	{
		if(leaderboardName == String.Empty)
		{
			print("Enter LeaderBoard Name.");
			return;
		}
		// A missing table is only reported. GetInt then returns 0, so the new score becomes the
		// table's first entry.
		if(!PlayerPrefs.HasKey("TotalPlayer" + leaderboardName))
		{
			print("leaderboard not found\nnew leaderboard created with name : " + leaderboardName);
		}
		
		myInts = new List<int>();
		myStrs = new List<string>();
		myInts.Clear();
		myStrs.Clear();
		// The new score goes in at index 0, ahead of the stored entries, which keeps myInts and
		// myStrs index-aligned.
		myInts.Add(scoreToSubmit);
		myStrs.Add(playerNameToSubmit);
		score = new SubmitScore();
		
		int NoOfRec = PlayerPrefs.GetInt("TotalPlayer" + leaderboardName);
		if(NoOfRec != 0)
		{
			for(i = 0; i < NoOfRec; i++)
			{
				myStrs.Add(PlayerPrefs.GetString("PlayerName" + leaderboardName + (i+1).ToString()));
				myInts.Add(PlayerPrefs.GetInt("PlayerScore" + leaderboardName + (i+1).ToString()));
				
			}
		}
		
		for(i = 0; i < myInts.Count; i++)
		{
			score.SetData(myStrs[i], myInts[i]);
		}
		
		stringToShow1 = String.Empty;
		stringToShow2 = String.Empty;
		playerData=score.GetEventsList ();
		
	
		PlayerData.PlayerComparerByScore PCBS=new PlayerData.PlayerComparerByScore ();
		// List.Sort is not stable, so equal scores may come out in any order.
		playerData.Sort(PCBS);
		playerData.Reverse ();
		// At most MaxRecords entries are written. For example, 5 stored plus 1 new gives 6, the
		// top 5 are kept, and the lowest is dropped.
		if(playerData.Count<MaxRecords)
		{
			cnt=playerData.Count;
		}
		else
			cnt=MaxRecords;
		// Keys 1 through cnt are overwritten with the sorted entries. TotalPlayer is set to cnt,
		// so any higher-numbered keys left over from a larger cap are not read again.
		for(i = 0; i < cnt; i++)
		{
			// Rank and name go to stringToShow1 and scores to stringToShow2, one line per entry,
			// so the two columns match row by row. For example, scores 80 for A and 50 for B give
			// "1.  A\n2.  B\n" and "80\n50\n".
			stringToShow1 += (i+1)+ ".  " + playerData[i].Name + "\n";
			stringToShow2 += playerData[i].Score + "\n";
			PlayerPrefs.SetString("PlayerName" + leaderboardName + (i+1).ToString(), playerData[i].Name);
			PlayerPrefs.SetInt("PlayerScore" + leaderboardName + (i+1).ToString(), playerData[i].Score);
			PlayerPrefs.SetInt("TotalPlayer" + leaderboardName, cnt);
			PlayerPrefs.Save();
			
		}
		
	}
	
	
	/// <summary>
	/// Returns ranks with names at [0] and scores at [1]. When the stored count is 0, both are
	/// empty strings.
	/// </summary>
	public static string[] displayHighScore(string leaderboardName)
	{
		string[] returnStr=new string[2];
		if(leaderboardName == String.Empty)
		{
			print("Enter LeaderBoard Name.");
			returnStr[0]=string.Empty;
			returnStr[1]=string.Empty;
		}
		if(!PlayerPrefs.HasKey("TotalPlayer" + leaderboardName))
		{
			print("leaderboard not found");
			returnStr[0]=string.Empty;
			returnStr[1]=string.Empty;
		}
		
		myInts = new List<int>();
		myStrs = new List<string>();
		myInts.Clear();
		myStrs.Clear();
		stringToShow1 = String.Empty;
		stringToShow2 = String.Empty;
		int NoOfRec = PlayerPrefs.GetInt("TotalPlayer" + leaderboardName);
		if(NoOfRec != 0)
		{
			score=new SubmitScore();
			for(i = 0; i < NoOfRec; i++)
			{
				myStrs.Add(PlayerPrefs.GetString("PlayerName" + leaderboardName + (i+1).ToString()));
				myInts.Add(PlayerPrefs.GetInt("PlayerScore" + leaderboardName + (i+1).ToString()));
				// List index i matches key number i+1, which was just read.
				score.SetData(myStrs[i],myInts[i]);
				
			}
			playerData=score.GetEventsList ();
			PlayerData.PlayerComparerByScore PCBS=new PlayerData.PlayerComparerByScore ();
			playerData.Sort(PCBS);
			playerData.Reverse ();	
			// Every stored entry is listed here, with no MaxRecords cap.
			for(i = 0; i < myInts.Count; i++)
			{
				stringToShow1 += (i+1)+ ". " + playerData[i].Name  + "\n";
				stringToShow2 += playerData[i].Score + "\n";
			}
		}
		
		returnStr[0]=stringToShow1;
		returnStr[1]=stringToShow2;
		print ("score on leaderboard :" + leaderboardName);
		return returnStr;
	}
	
	public static  void init(){
	}
	public static bool IsUserAuthenticated() {
		
		return false;
	}
	
	
	public static void  ProcessAuthentication(bool success) {
	}
	
	/// <summary>
	/// Logs how many achievements a load returned.
	/// </summary>
	public static void  ProcessLoadedAchievements(IAchievement[] achievements) {
		if (achievements.Length == 0)
			Debug.Log("Error: no achievements found");
		else
			Debug.Log("Got " + achievements.Length + " achievements");
	}
	
	public static void submitAcheivement(float percentageComplete,string IOSAchievementID)
	{
		Debug.Log ("Reporting Acheivement " + IOSAchievementID+ " on leaderboard with percentage : "+percentageComplete);
		init ();
		// report the progress to the leader board
		Social.ReportProgress(IOSAchievementID , percentageComplete, (bool result) => {
			if (result)
			{
				Debug.Log("Successfully reported achievement progress");
			}
			else
			{
				Debug.Log("Failed to report achievement");
			}
		});
	}
	
	public static void DisplayOnlineLeaderboard()
	{
		
	}
	
	
	
	// Android Functions Codes
	public static void init(int AndroidappID,string AndroidAppAuth)
	{
	
		// Authenticates only when no player is signed in yet.
		if(!PlayGameServices.isSignedIn())
			PlayGameServices.authenticate();
	
		
	}
	public static void DisplayOnlineLeaderboard(string AndroidLeaderBoardID)
	{
		Debug.Log("Display Online Ledearboard(Final) ");
		PlayGameServices.showLeaderboard(AndroidLeaderBoardID);
	}
	public static void submitScoreToLeaderboard(int scoreToSubmit, string AndroidLeaderBoardID)
	{
		
		PlayGameServices.submitScore(AndroidLeaderBoardID,scoreToSubmit,string.Empty);
		
	}
	
	
	
	public static void submitAcheivement(string ANDROIDAchievementID)
	{
		
		PlayGameServices.unlockAchievement(ANDROIDAchievementID,true);
	}
	
}
