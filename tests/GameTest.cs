using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the host's own scenes with the host's typed commands, from fresh PlayerPrefs and the
/// first-run values of the scripts' statics.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly StringWriter log = new StringWriter();

	protected GameTest()
	{
		Console.SetOut(log);
		PlayerPrefs.DeleteAll();
		foreach (var f in new[] { typeof(BoardSelection), typeof(LevelSelection) }.SelectMany(t => t.GetFields()).Where(f => f.Name.EndsWith("buyed")))
			f.SetValue(null, f.Name.Substring(5) == "1buyed" ? 1 : 0);
		GoogleIAB.testAnswersPaid = false;
		CharacterSelection.player = 1;
		BoardSelection.board = 1;
		Input.acceleration = Vector3.zero;
		Player.tiltcontrol = true;
		Scenes.Register();
	}

	protected string Log => log.ToString();
	protected static string Scene => Application.loadedLevelName;

	protected static void Load(string scene)
	{
		Engine.Load(scene);
		Engine.Frame();
	}

	protected static void Do(params string[] commands)
	{
		foreach (var command in commands)
			Program.Command(command);
	}

	protected static GameObject Find(string name) => GameObject.Find(name);
	protected static string Text(string name) => Find(name).guiText.text;
	protected static string Shown(string name) => Find(name).guiTexture.texture.name;
	protected static Player Runner => GameObject.FindWithTag("Player").GetComponent<Player>();

	/// <summary>A level with the tutorial done, run until the countdown is over, with no random coin rows.</summary>
	protected static Player Run()
	{
		PlayerPrefs.SetInt("firstgame", 1);
		Load("level1");
		Runner.CancelInvoke("CreateCoins");
		Do("wait 5.4");
		return Runner;
	}

	public void Dispose() => Assert.DoesNotContain("Exception", Log);
}
