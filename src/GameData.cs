/*
 * A serializable record of the last played puzzle index, the solved puzzle numbers and the sound
 * flag.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class GameData{
	public int LastPlayedPuzzleIndex;
	public List<int> SolvedPuzzles;
	public bool IsSoundOn = true;
	public GameData(){
		SolvedPuzzles = new List<int>();
		LastPlayedPuzzleIndex = 0;
		IsSoundOn = true;
	}
}
