using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player as a new user starts it, with a save folder of its own, and what it prints.
/// </summary>
public class Session {
	public SharedObject Shared;
	private StringWriter Output = new StringWriter();

	public Session(){
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		Console.SetOut(Output);
		Player.Start();
		Shared = (SharedObject)GameObject.FindGameObjectWithTag("SharedObject").GetComponent(typeof(SharedObject));
	}

	/// <summary>
	/// Types the lines and returns what they print.
	/// </summary>
	public string Type(params string[] Lines){
		Output.GetStringBuilder().Clear();
		foreach (string Line in Lines){
			Player.Command(Line);
		}
		return Output.ToString();
	}

	public T Find<T>(string Name) where T : Component {
		return (T)Engine.Objects.Last(Found => Found.name == Name).GetComponent(typeof(T));
	}

	/// <summary>
	/// The labels of the level buttons whose group stands at X, with a star on each solved coin.
	/// </summary>
	public string Labels(float X){
		return string.Join(" ", Engine.Objects
			.Where(Found => Found.GetComponent(typeof(Button)) != null && Found.name.StartsWith("Level") && Math.Abs(Found.transform.position.x - X) <= 6.5f)
			.Select(Found => ((Text)Found.transform.GetComponentInChildren(typeof(Text))).text + (((Image)Found.GetComponent(typeof(Image))).sprite.name == "solved coin" ? "*" : "")));
	}
}
