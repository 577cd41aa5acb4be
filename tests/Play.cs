using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh engine with example/'s scenes, driven as the host drives it; what the game prints is kept.
/// </summary>
public abstract class Play : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter printed = new StringWriter();

	protected Play()
	{
		Engine.Reset();
		Scenes.Register();
		Console.SetOut(printed);
	}

	public void Dispose() { Console.SetOut(console); }

	protected int Count(string line) { return printed.ToString().Split(Environment.NewLine).Count(l => l == line); }
	protected static void Host(params string[] lines) { Array.ForEach(lines, Program.Run); }
	protected static GameObject Find(string name) { return Engine.Find(name); }
	protected static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
	protected static bool Active(string name) { return Find(name).activeInHierarchy; }
	protected static string Text(string name) { return Get<UnityEngine.UI.Text>(name).text; }
	protected static string State(string name, int layer = 0) { return Get<Animator>(name).GetCurrentAnimatorStateInfo(layer).state; }

	/// <summary>The gameplay scene at this level, past its briefing, with the first objective started.</summary>
	protected static void StartLevel(int level)
	{
		PlayerPrefs.SetInt("CurrentLevel", level);
		Host("scene Gameplay", "wait 1.1", "call GameManager.StartGamePlay", "wait 0.1");
	}

	/// <summary>The enemies stop chasing, so that the player's actions alone act on the scene.</summary>
	protected static void Calm()
	{
		foreach (string enemy in new[] { "Enemy 1", "Enemy 2" })
		{
			Get<AICharacterControlTypeTwo>(enemy).SetTarget(null);
			Get<UnityEngine.AI.NavMeshAgent>(enemy).updatePosition = false;
		}
	}
}
