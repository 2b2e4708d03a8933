// Shared by the tests: a fresh engine with the host's scene builder, scenes loaded by name, and the
// host's own commands (press, key, wait) run as typed; the log is kept.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
	protected readonly List<string> log = new List<string>();

	protected SceneTest()
	{
		Engine.Reset();
		Engine.Log = log.Add;
		Engine.SceneBuilder = Scenes.Build;
		GameContex.showAdmodSelectLevel = true;
	}

	protected static string Name(string literal) { return EncryptManager.getInstance().decode(literal); }

	protected static void Load(string literal)
	{
		Application.LoadLevel(Name(literal));
		Engine.Step(Commands.Frame);
	}

	protected static void Do(string command) { Commands.Run(command); }

	protected static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }
}
