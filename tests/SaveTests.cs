/*
 * Checks that an unparsable save yields fresh default data, and that solved puzzle indices survive
 * a reload once each, in ascending order.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveTests {
	[Fact]
	public void MalformedSaveGivesFreshDataAndSolvedPuzzlesAreKeptOnceInOrder(){
		Engine.Reset();
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		// This is written before the SharedObject exists, so its first load finds broken text.
		File.WriteAllText(Application.persistentDataPath + "/SavedGames.gd", "{ not json");
		SharedObject Shared = (SharedObject)new GameObject("SharedObject").AddComponent(typeof(SharedObject));
		Engine.Frame();
		Assert.Empty(Shared.GameData.SolvedPuzzles);
		Assert.True(Shared.GameData.IsSoundOn);

		Shared.SetSolvedPuzzleIndex(7);
		Shared.SetSolvedPuzzleIndex(3);
		Shared.SetSolvedPuzzleIndex(7);
		Shared.LoadGameData();
		Assert.Equal(new[] { 3, 7 }, Shared.GameData.SolvedPuzzles);
	}
}
