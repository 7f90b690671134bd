/*
 * Drives the board through typed commands. The tests open a puzzle from the menu, drop pieces on
 * board cells by drags, and check sounds, ads, saved progress, piece scales and scene changes. One
 * test checks all 200 stored layouts against the piece prefabs, and Drop turns a board cell into a
 * drag's end point.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BoardTests {
	[Fact]
	public void SolvingPuzzleOneByDragsRecordsItOpensTheLockAndLaysOutPuzzleTwo(){
		Session Game = Open(1);
		// Cells count along rows from the bottom-left, with column Cell % 5 and row Cell / 5, so
		// 13 is column 3, row 2. Each cell goes to the piece at the same index in OnBoard's order.
		int[] Cells = { 2, 13, 7, 15, 10, 0 };
		PuzzleShape[] Pieces = OnBoard();
		string Printed = "";
		for (int Index = 0; Index < Pieces.Length; Index++){
			Printed += Game.Type(Drop(Pieces[Index], Cells[Index]));
		}
		Assert.Contains("sound solved", Printed);
		Assert.Contains("ad: interstitial", Printed);
		Assert.True(Game.Shared.HasPuzzleSolved(1));
		Assert.Equal("PUZZLE 2", Game.Find<Text>("Title").text);
		// Clone names read like "Piece 1(Clone)", so splitting on the space and '(' leaves the
		// prefab index as the second part.
		Assert.Equal("1,7,3,17,11,12", string.Join(",", OnBoard().Select(Piece => Piece.gameObject.name.Split(' ', '(')[1])));
		Assert.All(OnBoard(), Piece => Assert.Equal(0.33f, Piece.transform.localScale.x));

		Game.Type("click Back", "click 1");
		Assert.Equal("opened lock", Game.Find<Image>("Lock").sprite.name);
	}

	[Fact]
	public void DropsThatOverlapAPlacedPieceOrOverhangTheEdgeGoBackToRest(){
		Session Game = Open(1);
		PuzzleShape[] Pieces = OnBoard();
		// Piece 6 takes cells 2, 3, 4, 7 and 9; piece 12 from cell 3 would take 4 and 9 too, and
		// piece 16, two cells wide, overhangs the right edge from column 4.
		Game.Type(Drop(Pieces[0], 2), Drop(Pieces[1], 3), Drop(Pieces[2], 4));
		Assert.True(Pieces[0].IsDroppedOnTheBoard());
		Assert.Equal(0.9f, Pieces[0].transform.localScale.x);
		foreach (PuzzleShape Piece in new[] { Pieces[1], Pieces[2] }){
			Assert.False(Piece.IsDroppedOnTheBoard());
			// After Type's two seconds of frames, a rejected piece is back at its InitialPosition
			// and at the 0.33 rest scale.
			Assert.Equal(Piece.InitialPosition, Piece.transform.localPosition);
			Assert.Equal(0.33f, Piece.transform.localScale.x);
		}
	}

	[Fact]
	public void FirstBackShowsTheInterstitialAndTheNextLeaves(){
		Session Game = Open(1);
		Assert.Contains("ad: interstitial", Game.Type("click Back"));
		Assert.Equal(2, Application.loadedLevel);
		Assert.Contains("ad: banner YOUR_BANNER_AD_UNIT_ID removed", Game.Type("click Back"));
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void EveryLayoutNamesPrefabsWhoseCellsAddUpToTwentyFive(){
		Session Game = Open(1);
		Transform[] Prefabs = ((GameController)GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameController))).PuzzleShapePrefabs;
		for (int Puzzle = 1; Puzzle <= 200; Puzzle++){
			int[] Pieces = Game.Shared.GetPuzzle(Puzzle).Split(',').Select(int.Parse).ToArray();
			// The puzzle number rides along in each tuple so a failed assert names the puzzle. 25
			// is the cell count of the 5 by 5 board.
			Assert.Equal((Puzzle, true), (Puzzle, Pieces.All(Piece => Piece < Prefabs.Length)));
			Assert.Equal((Puzzle, 25), (Puzzle, Pieces.Sum(Piece => ((PuzzleShape)Prefabs[Piece].GetComponent(typeof(PuzzleShape))).ShapeInCells.Count)));
		}
	}

	private static Session Open(int Puzzle){
		Session Game = new Session();
		Game.Type("click Play", "click " + Puzzle);
		return Game;
	}

	private static PuzzleShape[] OnBoard(){
		return Engine.Objects.Select(Found => (PuzzleShape)Found.GetComponent(typeof(PuzzleShape))).Where(Piece => Piece != null).ToArray();
	}

	/// <summary>
	/// Drags the piece from where it lies to where its bottom-left cell lands on the board cell.
	/// </summary>
	private static string Drop(PuzzleShape Piece, int Cell){
		// Starting where the piece lies puts the Began touch on its collider, so the engine
		// presses it.
		Vector3 From = Piece.transform.position;
		// The end point is the centre of the piece's footprint with its bottom-left on the cell,
		// plus 0.2. A 2x3 piece to cell 7 (column 2, row 1) gives X = -4.5 + 3 * 1.8 + 0.2 = 1.1
		// and Y = -6.5 + 2.5 * 1.8 + 0.2 = -1.8.
		float X = -4.5f + (Cell % 5 + Piece.WidthInCells / 2.0f) * 1.8f + 0.2f;
		float Y = -6.5f + (Cell / 5 + Piece.HeightInCells / 2.0f) * 1.8f + 0.2f;
		// Invariant formatting writes '.' decimals, which the player's Number parses back.
		return FormattableString.Invariant($"drag {From.x} {From.y} {X} {Y}");
	}
}
