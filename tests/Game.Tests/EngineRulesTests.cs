using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;

/// <summary>
/// Rules of the game's own helpers that the jobs rest on: the messages' language fallback and the
/// tweens of the menus and the board.
/// </summary>
public class EngineRulesTests
{
	[Fact]
	public void AMessageFallsBackToEnglishForALanguageWithoutItsText()
	{
		TestHost.Fresh();
		string english = MultilingualManager.GetRegionalText("204", "en").Message;
		Assert.NotEqual(string.Empty, english);
		Assert.Equal(english, MultilingualManager.GetRegionalText("204", "de").Message);
	}

	[Fact]
	public void ANewTweenWithTheSameIdOnTheSameTransformReplacesTheOldOne()
	{
		TestHost.Fresh();
		Transform cell = new GameObject("cell").transform;
		Animate.Instance.MoveTo(1, cell, new Vector3(10, 0, 0), 1f, 0f, Ease.Linear);
		Host.Run(0.5f);
		Assert.InRange(cell.position.x, 4f, 6f);

		Animate.Instance.MoveTo(1, cell, new Vector3(0, 10, 0), 0.25f, 0f, Ease.EaseOutElastic);
		Host.Run(1f);
		Assert.Equal(new Vector3(0, 10, 0), cell.position);
	}
}
