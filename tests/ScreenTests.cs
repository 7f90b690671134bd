/*
 * Drives the menu, help, level picker and puzzle screens through a Session by typing clicks, drags
 * and keys, then checks the loaded level index, printed ad and sound lines, button labels and
 * saved sound setting.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests {
	[Fact]
	public void MenuOpensEachChoiceRatesOnceAndEscapeQuits(){
		Session Game = new Session();
		Assert.Single(Regex.Matches(Game.Type("click Rate", "wait 3"), "open market://"));
		Assert.Contains("ad: banner YOUR_ADMOB_AD_UNIT_ID removed", Game.Type("click How"));
		// Level 3 is the help screen; Play leads to level 1, the picker.
		Assert.Equal(3, Application.loadedLevel);
		Game.Type("click Back", "click Play");
		Assert.Equal(1, Application.loadedLevel);
		Game.Type("click Back", "key Escape");
		Assert.True(Engine.HasQuit);
	}

	[Fact]
	public void HelpBackLoadsTheMenu(){
		Session Game = new Session();
		Game.Type("click How");
		Assert.Contains("ad: banner YOUR_BANNER_AD_UNIT_ID removed", Game.Type("click Back"));
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void LevelPickerPagesOpensPuzzleEightyAndLeaves(){
		Session Game = new Session();
		Game.Shared.SetSolvedPuzzleIndex(3);
		Game.Type("click Play");
		Assert.Contains("ad: banner YOUR_ADMOB_AD_UNIT_ID removed", Game.Type("click Back"));
		Assert.Equal(0, Application.loadedLevel);
		Game.Type("click Play", "key Escape");
		Assert.Equal(0, Application.loadedLevel);

		Game.Type("click Play");
		Assert.Equal(Page(1, 3), Game.Labels(0));
		// Dragging from x 4 to x -4 turns one page forward, 25 puzzles on.
		Game.Type("drag 4 0 -4 0");
		Assert.Equal(Page(26), Game.Labels(0));
		Game.Type("drag 4 0 -4 0");
		Assert.Equal(Page(51), Game.Labels(0));
		// With page 51 centered, the next page's buttons stand near x 13.
		Assert.Equal(Page(76), Game.Labels(13));
		Game.Type("drag -4 0 4 0");
		Assert.Equal(Page(26), Game.Labels(0));
		// Two more forward turns from page 26 reach page 76, which holds button 80; level 2 is the
		// puzzle screen.
		Game.Type("drag 4 0 -4 0", "drag 4 0 -4 0", "click 80");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal("PUZZLE 80", Game.Find<Text>("Title").text);
	}

	[Fact]
	public void SoundButtonMutesTheSaveKeepsItAndTheNextScreenStartsMuted(){
		Session Game = new Session();
		Game.Type("click Play", "click Sound");
		Assert.Equal("mute", Game.Find<Image>("Sound").sprite.name);
		Game.Shared.LoadGameData();
		Assert.False(Game.Shared.GameData.IsSoundOn);
		Assert.Contains("sound music (muted)", Game.Type("click Back"));
	}

	/// <summary>
	/// The labels of the page from First on, with a star on the solved puzzle.
	/// </summary>
	private static string Page(int First, int Solved = 0){
		// For example, Page(1, 3) gives "1 2 3* 4 ... 25".
		return string.Join(" ", Enumerable.Range(First, 25).Select(Puzzle => Puzzle + (Puzzle == Solved ? "*" : "")));
	}
}
