using System;
using System.Collections.Generic;
using System.Linq;
using IxlaVel.Gaming.Engine;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>
/// The board: both modes, winning and losing levels, saving and resuming, moves bought with points,
/// through the Player's scene builders and the scenes' own classes (Tiller, Logic, SGS, MainMenu_cs).
/// </summary>
public class GameTests
{
	[Fact]
	public void ColourTapFloodsTheCornersRegionAndAComboOnTheLastMoveAddsItsBonus()
	{
		Tiller t = Game.Board();
		HashSet<(int, int)> region = Game.Region();
		int colour = Game.NextColour(region);
		HashSet<(int, int)> expected = Game.Flood(region, colour);

		Game.TapColour(colour);

		Assert.Equal(35, t.moves);
		Assert.Equal(expected, Game.Region());
		Assert.Equal(expected.Count * 10, Game.Score);
		Assert.Equal((expected.Count * 10).ToString("00000"), t.score_T.text);
		Assert.True(string.IsNullOrEmpty(t.combos.text));

		// The combo needs more than three colours gone at the last move and a grid-width of cells flooded at once.
		int a = Game.Colour(0, 0), b = (a + 1) % 6;
		Game.Paint(t, (i, j) => i == 0 ? a : b);
		while (t.moves > 1)
			Game.TapColour(a);
		Game.TapColour(b);
		Assert.Equal("= " + 240 * 20, t.combos.text);
		Host.Run(2f);
		Assert.Equal(2560 + 240 * 20, Game.Score);
	}

	[Fact]
	public void WonLevelOpensTheNextLevelWindowWhoseRetryReplaysTheLevelFromItsStartingScore()
	{
		Tiller t = Game.Board();
		Game.Win(t);
		Assert.True(t.nestleve.activeInHierarchy);
		Assert.False(EtceteraAndroid.ReviewShown);

		Game.Tap("nextlevel");
		Assert.False(t.nestleve.activeInHierarchy);
		Assert.Equal("02", t.levls.text);
		Assert.Equal(34, t.moves);
		Assert.Equal(2560, Game.Score);

		// After level 2 the game asks for a review; rating it gives 5 moves, once.
		Game.Win(t);
		Assert.Equal(5120, Game.Score);
		Assert.True(EtceteraAndroidManager.AnswerReview("rate"));
		Assert.False(EtceteraAndroidManager.AnswerReview("rate"));
		Assert.Equal(5, PlayerPrefs.GetInt("purchasedmoves"));
		Assert.Equal("5", t.purchasedmoves.text);
		Assert.True(SGS.CurrentTiller.IsAleradyRatedUpdate[0]);

		// A press on retry let go over another button does nothing.
		Host.Tap(GameObject.Find("retry_N"), GameObject.Find("nextlevel"));
		Host.Run(1f);
		Assert.True(t.nestleve.activeInHierarchy);
		Game.Tap("retry_N");
		Assert.Equal("02", t.levls.text);
		Assert.Equal(34, t.moves);
		Assert.Equal(2560, Game.Score);
		Assert.Equal("02560", t.score_T.text);
	}

	[Fact]
	public void NoMovesLeftOpensGameOverWhoseRetryRestartsAndTheScoreGoesToTheHighScoreBoard()
	{
		Tiller t = Game.Board();
		int ads = Game.Count("[ad] ");
		Game.Lose(t);

		Assert.True(t.gameoverwindow.activeInHierarchy);
		Assert.Equal("Game Over...!!", t.gamecongarts.text);
		Assert.Equal("00160", t.scorefont.text);
		Assert.Equal(ads + 1, Game.Count("[ad] "));
		Assert.Equal("Tell a Friend", t.shre.text);
		Assert.Equal(0, Game.Count("[exception] "));
		Game.Tap("share");
		Assert.Contains(Host.Shown, line => line.StartsWith("[share] ") && line.Contains("Color Contagious"));

		Game.Tap("retry_G");
		Assert.False(t.gameoverwindow.activeInHierarchy);
		Assert.Equal("01", t.levls.text);
		Assert.Equal(36, t.moves);
		Assert.Equal("00000", t.score_T.text);

		Game.Tap("mainmenu");
		MainMenu_cs menu = Host.Find("MainMenu").GetComponent<MainMenu_cs>();
		Game.Tap("highscore");
		Assert.Equal("1. Guest\n", menu.playerName.text);
		Assert.Equal("160\n", menu.playerScore.text);
		Game.Tap("Challengefriend");
		Assert.Contains(Host.Shown, line => line.StartsWith("[email] ") && line.Contains("Beat my score 160 "));
	}

	[Fact]
	public void PatternCellsKeepOneColourOutOfTheFloodAndTheLevelIsWonInThatColour()
	{
		Tiller t = Game.Board("Pattern");
		List<string> level = PatternPosition.LevelsOfUpdate[0];
		int pattern = SGS.CurrentTiller.PrevColorNo;
		foreach (int cell in level[1].Split(',').Select(int.Parse))
		{
			Assert.Equal(1, t.setVal[(cell - 1) / 16, (cell - 1) % 16]);
			Assert.Equal(pattern, Game.Colour((cell - 1) / 16, (cell - 1) % 16));
		}
		foreach (int cell in level[2].Split(',').Select(int.Parse))
			Assert.NotEqual(pattern, Game.Colour((cell - 1) / 16, (cell - 1) % 16));

		// One colour on every other cell is not a win while it is not the pattern's colour.
		Game.Paint(t, (i, j) => (pattern + 1) % 6);
		Game.TapColour((pattern + 2) % 6);
		Assert.False(t.checkWin);
		Assert.Equal((256 - 36) * 10, Game.Score);

		Game.TapColour(pattern);
		Assert.True(t.checkWin);
		Assert.All(Game.PatternCells(t), cell => Assert.False(cell.gameoverchecker));
		Host.Run(5f);
		Assert.True(t.nestleve.activeInHierarchy);
	}

	[Fact]
	public void MainMenuSavesTheBoardThatResumeRestoresAlsoInANewRunWhileNewGameStartsAfresh()
	{
		Game.Board();
		int[,] board = Game.Colours();
		Game.Tap("mainmenu");
		Assert.Equal("mainmenu", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("ResumeGame0"));
		Game.Tap("playgame");
		Game.Tap("resume");
		Assert.Equal(board, Game.Colours());

		Game.TapColour(Game.NextColour(Game.Region()));
		board = Game.Colours();
		string score = Game.Tiller.score_T.text;
		Game.Tap("mainmenu");
		// A new run keeps only the data folder.
		Game.Menu("Classic", keepData: true);
		Game.Tap("playgame");
		Game.Tap("resume");
		Assert.Equal(board, Game.Colours());
		Assert.Equal(score, Game.Tiller.score_T.text);
		Assert.Equal(35, Game.Tiller.moves);

		Game.Tap("mainmenu");
		Game.Tap("playgame");
		Game.Tap("newgame");
		Assert.NotEqual(board, Game.Colours());
		Assert.Equal("00000", Game.Tiller.score_T.text);
		Assert.Equal(36, Game.Tiller.moves);
	}

	[Fact]
	public void AFinishedClassicGameStartsAgainAtPlayWhileThePatternGameCanStillBeResumed()
	{
		Game.Board("Pattern");
		Game.Tap("mainmenu");
		Game.Escape();
		Game.Tap("Classic");
		Game.Tap("playgame");
		for (int level = 1; level < 15; level++)
		{
			Game.Win(Game.Tiller);
			Game.Tap("nextlevel");
		}
		Assert.Equal("15", Game.Tiller.levls.text);
		Game.Win(Game.Tiller);
		Assert.True(_PGS.CurrentProfile.isGameComplete);
		foreach (string mode in new[] { "Pattern", "Classic" })
		{
			Game.Tap("mainmenu");
			Game.Escape();
			Game.Tap(mode);
			Game.Tap("playgame");
			if (mode == "Pattern")
				Game.Tap("resume");
			Assert.Equal("TillingGame", Application.loadedLevelName);
			Assert.Equal("01", Game.Tiller.levls.text);
			Assert.Equal(0, Game.Score);
		}
	}

	[Fact]
	public void AGameOverInPatternResumesItsLevelWhileTheClassicGameIsFinished()
	{
		Game.Board();
		for (int level = 1; level <= 15; level++)
		{
			Game.Win(Game.Tiller);
			if (level < 15)
				Game.Tap("nextlevel");
		}
		Assert.True(_PGS.CurrentProfile.isGameComplete);
		Game.Tap("mainmenu");
		Game.Escape();
		Game.Tap("Pattern");
		Game.Tap("playgame");
		Tiller t = Game.Tiller;
		int pattern = SGS.CurrentTiller.PrevColorNo;
		Game.Paint(t, (i, j) => (pattern + 1) % 6);
		Game.TapColour(pattern);
		Host.Run(6f);
		Game.Tap("nextlevel");
		Game.Lose(t);
		Assert.True(t.gameoverwindow.activeInHierarchy);

		Game.Tap("mainmenu");
		Game.Tap("playgame");
		Game.Tap("resume");
		Assert.Equal("02", Game.Tiller.levls.text);
	}

	[Fact]
	public void PointsBuyAMoveInTheStoreAndOnTheLastMoveOffer()
	{
		Tiller t = Game.Board();
		int a = Game.Colour(0, 0), b = (a + 1) % 6, c = (a + 2) % 6;
		// Rows 0-14 join the corner (2400 points once a move is spent); the last row keeps two more colours.
		Game.Paint(t, (i, j) => i < 15 ? a : j < 8 ? b : c);
		while (t.moves > 1)
			Game.TapColour(a);
		Host.Run(1f);
		Assert.True(t.Alertme.activeInHierarchy);
		Assert.Equal("02000", t.movesprice1.text);
		Game.Tap("no");
		Assert.False(t.Alertme.activeInHierarchy);
		Assert.Equal(2400, Game.Score);
		Assert.Equal(0, t.extramoves);

		Game.Tap("store");
		Game.Tap("point");
		Assert.Equal(1, t.extramoves);
		Assert.Equal(400, Game.Score);
		// Too few points now: the button is red and does nothing.
		Assert.Equal(Color.red, t.pointtext.topColor);
		Game.Tap("point");
		Assert.Equal(1, t.extramoves);
		Assert.Equal(400, Game.Score);
		Game.Tap("close");
		Assert.False(t.Inapp.activeInHierarchy);
	}

	[Fact]
	public void APointsPurchaseAfterTheBoughtMoveIsSpentCostsItsPriceToo()
	{
		Tiller t = Game.Board();
		Game.Win(t);
		Game.Tap("nextlevel");
		int a = Game.Colour(0, 0), b = (a + 1) % 6, c = (a + 2) % 6, d = (a + 3) % 6;
		Game.Paint(t, (i, j) => i < 15 ? a : j < 8 ? b : j < 12 ? c : d);
		Game.TapColour(a);
		foreach (int colour in new[] { b, c })
		{
			Game.Tap("store");
			Game.Tap("point");
			Game.Tap("close");
			Game.TapColour(colour);
		}
		// Level 1's 2560, rows 0-14 (2400) and 12 cells of the last row, less two moves at level 2's 2500.
		Assert.Equal(2560 + 2400 + 120 - 2 * 2500, Game.Score);
	}
}

/// <summary>
/// Reaches the game's screens as the Player does (a guest, from scene 0) and reads or sets the board through
/// Tiller. Colour k shows as the rotation Show.Faces[k] and is tapped with Buttons[k], as Tiller's rot_val and
/// button switch have it.
/// </summary>
static class Game
{
	public static readonly string[] Buttons = { "4Magenta", "1Red", "2Cyan", "3Green", "6Yellow", "5Blue" };

	/// <summary>A new run (with an empty data folder unless keepData) up to the main menu of mode.</summary>
	public static MainMenu_cs Menu(string mode = "Classic", bool keepData = false, bool online = true)
	{
		if (keepData)
			Host.Reset();
		else
			TestHost.Fresh();
		TestHost.Boot(online);
		Tap("11_RegisterLetter");
		Tap(mode);
		return Host.Find("MainMenu").GetComponent<MainMenu_cs>();
	}

	public static Tiller Board(string mode = "Classic")
	{
		Menu(mode);
		Tap("playgame");
		return Tiller;
	}

	public static Tiller Tiller
	{
		get { return GameObject.Find("Z_camera").GetComponent<Tiller>(); }
	}

	public static int Score
	{
		get { return SGS.CurrentTiller.scoreShown[SGS.ModeNo]; }
	}

	public static void Tap(string name)
	{
		TestHost.Tap(name);
	}

	/// <summary>The Back key, then a second.</summary>
	public static void Escape()
	{
		Host.PressKey(KeyCode.Escape);
		Host.Run(1f);
	}

	/// <summary>Taps the button of colour, then waits until the flood's wave has ended.</summary>
	public static void TapColour(int colour)
	{
		Tap(Buttons[colour]);
		Host.Run(1.5f);
	}

	/// <summary>The colour the cell shows.</summary>
	public static int Colour(int i, int j)
	{
		return Show.Colour(Tiller.box[i, j]);
	}

	public static int[,] Colours()
	{
		int n = Tiller.box.GetLength(0);
		int[,] colours = new int[n, n];
		for (int i = 0; i < n; i++)
			for (int j = 0; j < n; j++)
				colours[i, j] = Colour(i, j);
		return colours;
	}

	/// <summary>The cells joined to the corner in its colour.</summary>
	public static HashSet<(int, int)> Region()
	{
		return Flood(new HashSet<(int, int)> { (0, 0) }, Colour(0, 0));
	}

	/// <summary>The cells a tap of colour floods: region and the cells of colour joined to it (pattern cells never).</summary>
	public static HashSet<(int, int)> Flood(HashSet<(int, int)> region, int colour)
	{
		int n = Tiller.box.GetLength(0);
		var cells = new HashSet<(int, int)>(region);
		var todo = new Queue<(int, int)>(region);
		while (todo.Count > 0)
		{
			(int i, int j) = todo.Dequeue();
			foreach ((int a, int b) in new[] { (i + 1, j), (i - 1, j), (i, j + 1), (i, j - 1) })
				if (a >= 0 && b >= 0 && a < n && b < n && Colour(a, b) == colour && !(SGS.ModeNo == 1 && Tiller.setVal[a, b] == 1) && cells.Add((a, b)))
					todo.Enqueue((a, b));
		}
		return cells;
	}

	/// <summary>The colour of the first cell next to region that has another colour.</summary>
	public static int NextColour(HashSet<(int, int)> region)
	{
		int n = Tiller.box.GetLength(0);
		foreach ((int i, int j) in region.OrderBy(c => c.Item1 + c.Item2))
			foreach ((int a, int b) in new[] { (i + 1, j), (i, j + 1) })
				if (a < n && b < n && !region.Contains((a, b)))
					return Colour(a, b);
		throw new InvalidOperationException("the board is one colour");
	}

	/// <summary>
	/// Gives each cell (pattern cells kept) the colour paint(i, j), as the game gives a cell a colour (rotation
	/// and colour number), and makes the corner the flood's only cell, as at the start of a level.
	/// </summary>
	public static void Paint(Tiller t, Func<int, int, int> paint)
	{
		int n = Tiller.box.GetLength(0);
		for (int i = 0; i < n; i++)
			for (int j = 0; j < n; j++)
			{
				if (SGS.ModeNo == 1 && t.setVal[i, j] == 1)
					continue;
				Logic cell = Tiller.box[i, j].GetComponent<Logic>();
				cell.colornumber = paint(i, j);
				cell.transform.rotation = Show.Faces[cell.colornumber];
				cell.checker = cell.gameoverchecker = i + j == 0;
			}
		t.colorvalue = paint(0, 0);
		t.pallanRotation = Show.Faces[paint(0, 0)];
		Host.Run(0.5f);
	}

	/// <summary>How many printed lines start with kind, e.g. "[ad] ".</summary>
	public static int Count(string kind)
	{
		return Host.Shown.Count(line => line.StartsWith(kind));
	}

	/// <summary>Wins the level in one tap: every cell but the corner gets another colour, which is tapped.</summary>
	public static void Win(Tiller t)
	{
		int a = Colour(0, 0), b = (a + 1) % 6;
		Paint(t, (i, j) => i + j == 0 ? a : b);
		TapColour(b);
		Host.Run(6f);
	}

	/// <summary>Loses the level: only the first row joins the corner, whose colour is tapped until no move is left.</summary>
	public static void Lose(Tiller t)
	{
		int a = Colour(0, 0);
		Paint(t, (i, j) => i == 0 ? a : (a + 1) % 6);
		while (t.moves > 0)
			TapColour(a);
		Host.Run(5f);
	}

	public static IEnumerable<Logic> PatternCells(Tiller t)
	{
		int n = Tiller.box.GetLength(0);
		for (int i = 0; i < n; i++)
			for (int j = 0; j < n; j++)
				if (t.setVal[i, j] == 1)
					yield return Tiller.box[i, j].GetComponent<Logic>();
	}
}
