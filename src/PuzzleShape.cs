/*
 * Holds one draggable puzzle piece and its footprint on the GameController's board. The shape's
 * cells are stored as (column, row) offsets and added to an anchor board cell to give the board
 * cells it covers. Those cells are used in clash tests only while the piece is on the board. Mouse
 * presses on the piece are forwarded to GameController, and a shadow object previews where the
 * piece would land.
 */
using UnityEngine;
using System.Collections.Generic;

public class PuzzleShape : MonoBehaviour {
	
	public Vector3 InitialPosition;
	/// <summary>
	/// -1 until the piece is placed; after that it is the board cell the shape offsets are measured
	/// from.
	/// </summary>
	public int BoardCellIndex = -1;
	public int WidthInCells;
	public int HeightInCells;
	public List<Vector2> ShapeInCells;
	private bool IsDroppedOnBoard;
	public List<int> ShapeInBoardCells;
	private GameController GameController;
	public GameObject Shadow;
	
	// Use this for initialization
	void Start () {
		GameController=(GameController)GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameController));
		// Created in Start, so LoadShapeInBoardCells and the clash checks need Start to have run.
		ShapeInBoardCells=new List<int>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public bool IsDroppedOnTheBoard(){
		return IsDroppedOnBoard;
	}
	
	public void DroppedOnTheBoard(int Index){
		BoardCellIndex=Index;
		IsDroppedOnBoard=true;
		LoadShapeInBoardCells(Index);
		Shadow.SetActive(false);
	}
	
	public void LoadShapeInBoardCells(int Index){
		ShapeInBoardCells.Clear();
		foreach(Vector2 ShapeCell in ShapeInCells){
			// Row-major indexing: offset (1,2) with anchor 10 on a board 8 cells wide gives
			// 10+1+16 = 27.
			ShapeInBoardCells.Add((int)(Index+(ShapeCell.x)+(GameController.BoardWidthInCells*ShapeCell.y)));
		}
	}
	
	public Vector3 GetShapePositionOnBoardFor(int CellIndex){
		// Column and row of CellIndex, scaled by cell size from the controller's origin, are
		// shifted by half the shape's size to give its centre. Example: index 10, width 8, size 1,
		// shape 2x3 gives (2+1, 1+1.5) = (3, 2.5) from the origin.
		float PositionX=GameController.transform.position.x+(CellIndex%GameController.BoardWidthInCells)*GameController.BoardCellSize;
		float PositionY=GameController.transform.position.y+(CellIndex/GameController.BoardWidthInCells)*GameController.BoardCellSize;
		PositionX+=WidthInCells*0.5f*GameController.BoardCellSize;
		PositionY+=HeightInCells*0.5f*GameController.BoardCellSize;
		return new Vector3(PositionX,PositionY,0);
	}
	
	public void TakenOutOfTheBoard(){
		IsDroppedOnBoard=false;
		ShapeInBoardCells.Clear();
		Shadow.SetActive(false);
	}
	
	public bool IsClashing(List<int> TargetBoardCells){
		// Returns true on the first shared cell; a piece that is not on the board never reports a
		// clash.
		if(IsDroppedOnBoard){
			foreach(int TargetBoardCell in TargetBoardCells){
				if(ShapeInBoardCells.Contains(TargetBoardCell)){
					return true;
				}
			}
		}
		return false;
	}
	
	public bool IsClashing(int Index){
		if(IsDroppedOnBoard){
			return ShapeInBoardCells.Contains(Index);
		}
		return false;
	}
	
	public void DisplayShadowAt(int Position){
		Shadow.SetActive(true);
		Shadow.transform.position=GetShapePositionOnBoardFor(Position);
	}
	
	public void HideShadow(){
		Shadow.SetActive(false);
	}
	
	private void OnMouseDown() {
		GameController.PuzzleShapeTouchedDown(this);
	}
	
	private void OnMouseUp() {
		GameController.PuzzleShapeTouchedUp(this);
	}
}
