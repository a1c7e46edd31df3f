/*
 * Checks SGS saving and loading player progress, the move of an old single-slot resume save into
 * slot 0, and HighScoreManager's ranked board, each test from an empty data folder.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SaveAndHighScoreTests
{
	[Fact]
	public void SavedProgressComesBackFromPlayerPrefs()
	{
		TestHost.Fresh();
		SGS.CurrentTiller = new storedetails();
		SGS.CurrentTiller.scoreUpdate[1] = 420;
		SGS.CurrentTiller.levelnoUpdate[1] = 7;
		SGS.CurrentTiller.box_colorUpdate[1] = new List<List<int>> { new List<int> { 1, 2 }, new List<int> { 3, 4 } };
		Assert.True(SGS.SavePlayerProgress());

		// A new run: the PlayerPrefs cache is gone and only the file remains.
		Host.Reset();
		// Host.Reset without Fresh keeps the data folder, and a new storedetails holds nothing, so
		// the values can only come from the saved file.
		SGS.CurrentTiller = new storedetails();
		Assert.True(SGS.LoadPlayerProgress());

		Assert.Equal(420, SGS.CurrentTiller.scoreUpdate[1]);
		Assert.Equal(7, SGS.CurrentTiller.levelnoUpdate[1]);
		Assert.Equal(4, SGS.CurrentTiller.box_colorUpdate[1][1][1]);
	}

	[Fact]
	public void LegacyResumeSaveMovesIntoSlotZero()
	{
		TestHost.Fresh();
		SGS.CurrentTiller = new storedetails();
		// Only the old single fields and the old ResumeGame key are set, not any per-slot array.
		SGS.CurrentTiller.score = 90;
		SGS.CurrentTiller.levelno = 3;
		SGS.CurrentTiller.moves = 12;
		SGS.SavePlayerProgress();
		PlayerPrefs.SetInt("ResumeGame", 1);
		SGS.CurrentTiller = new storedetails();

		// Adding an SGS component and running one frame makes it move the old save into index 0,
		// set ResumeGame0 and delete ResumeGame.
		new GameObject("00_ScriptObject_SS").AddComponent<SGS>();
		Host.RunFrame();

		Assert.Equal(90, SGS.CurrentTiller.scoreUpdate[0]);
		Assert.Equal(90, SGS.CurrentTiller.scoreShown[0]);
		Assert.Equal(3, SGS.CurrentTiller.levelnoUpdate[0]);
		Assert.Equal(12, SGS.CurrentTiller.movesUpdate[0]);
		Assert.Equal(1, PlayerPrefs.GetInt("ResumeGame0"));
		Assert.False(PlayerPrefs.HasKey("ResumeGame"));
	}

	[Fact]
	public void HighScoreBoardKeepsTheBestHighestFirstUntilReset()
	{
		TestHost.Fresh();
		// With room for 5, the sixth score, 10, is the lowest and is dropped; TotalPlayerClassic
		// counts the records kept.
		HighScoreManager.setMaxNoOfRecords(5);
		foreach (int score in new[] { 40, 10, 70, 20, 60, 30 })
		{
			HighScoreManager.saveHighScore(score, "Classic");
		}

		string[] board = HighScoreManager.displayHighScore("Classic");
		Assert.Equal("70\n60\n40\n30\n20\n", board[1]);
		Assert.StartsWith("1. ", board[0]);
		Assert.Equal(5, PlayerPrefs.GetInt("TotalPlayerClassic"));

		HighScoreManager.resetHighScore("Classic");
		Assert.Equal(string.Empty, HighScoreManager.displayHighScore("Classic")[1]);
		Assert.False(PlayerPrefs.HasKey("PlayerScoreClassic1"));
	}
}
