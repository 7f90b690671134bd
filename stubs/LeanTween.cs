// Stand-in for the LeanTween tweening library, which no registry serves: a small working replacement
// with only the calls that src/ makes.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Brings an object's local position or scale to a target over some seconds, a step each frame. The
/// tweens are advanced by this component, on an object of its own that is kept across scenes.
/// </summary>
public class LeanTween : MonoBehaviour {
	private static LeanTween Runner;
	private List<Tween> Tweens = new List<Tween>();

	private class Tween {
		public Transform Target;
		public bool IsScale;
		public Vector3 From;
		public Vector3 To;
		public float Seconds;
		public float Elapsed;
	}

	public static void moveLocal(GameObject Target, Vector3 To, float Seconds){
		Add(Target.transform, false, Target.transform.localPosition, To, Seconds);
	}

	public static void scale(GameObject Target, Vector3 To, float Seconds){
		Add(Target.transform, true, Target.transform.localScale, To, Seconds);
	}

	private static void Add(Transform Target, bool IsScale, Vector3 From, Vector3 To, float Seconds){
		if (Runner == null || !Engine.Objects.Contains(Runner.gameObject)){
			GameObject Holder = new GameObject("~LeanTween");
			DontDestroyOnLoad(Holder);
			Runner = (LeanTween)Holder.AddComponent(typeof(LeanTween));
		}
		Runner.Tweens.Add(new Tween { Target = Target, IsScale = IsScale, From = From, To = To, Seconds = Seconds });
	}

	void Update(){
		foreach (Tween Step in Tweens.ToArray()){
			Step.Elapsed += Time.deltaTime;
			float Done = Step.Elapsed >= Step.Seconds ? 1.0f : Step.Elapsed / Step.Seconds;
			Vector3 Value = Step.From * (1.0f - Done) + Step.To * Done;
			if (Step.IsScale){
				Step.Target.localScale = Value;
			}else{
				Step.Target.localPosition = Value;
			}
			if (Done >= 1.0f || !Engine.Objects.Contains(Step.Target.gameObject)){
				Tweens.Remove(Step);
			}
		}
	}
}
