// Stand-in for the UniRate store rating prompt (not rebuilt): it opens the store's rating page.
using UnityEngine;

public class UniRate : MonoBehaviour {
	private static UniRate Prompt;

	/// <summary>
	/// The one prompt, on an object of its own that is kept across scenes.
	/// </summary>
	public static UniRate Instance {
		get {
			if (Prompt == null || !Engine.Objects.Contains(Prompt.gameObject)){
				GameObject Holder = new GameObject("UniRate");
				DontDestroyOnLoad(Holder);
				Prompt = (UniRate)Holder.AddComponent(typeof(UniRate));
			}
			return Prompt;
		}
	}

	public void UniRateUserWantToRate(){
		Application.OpenURL("market://details?id=YOUR_PACKAGE_NAME");
	}
}
