using System;
using System.IO;
using System.Linq;
using System.Reflection;
using OnePF;
using UnityEngine;
using Xunit;

// The engine stand-in is one per process, so the tests take turns.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the example, as a player types it, with the saved game in a folder of its own
/// and the log captured.
/// </summary>
public abstract class GameTest : IDisposable
{
	private readonly string folder = Path.Combine (Path.GetTempPath (), "whale-runner-test-" + Guid.NewGuid ());
	private readonly StringWriter log = new StringWriter ();
	private readonly TextWriter console = Console.Out;

	protected GameTest ()
	{
		Console.SetOut (log);
		Application.persistentDataPath = folder;
		OpenIAB.paid.Clear ();
	}

	public void Dispose ()
	{
		Console.SetOut (console);
		if (Directory.Exists (folder)) Directory.Delete (folder, true);
	}

	protected string Log { get { return log.ToString (); } }

	/// <summary>
	/// Starts the program anew: the scripts' static fields, the stand-ins' listeners and the outside stand-ins'
	/// state begin empty, as in a new process (the engine's host resets the engine).
	/// </summary>
	protected void Start (RuntimePlatform platform = RuntimePlatform.Android)
	{
		Assembly game = typeof (GameControllerScript).Assembly;
		foreach (FieldInfo field in game.GetTypes ().Concat (typeof (Engine).Assembly.GetTypes ()).Where (t => !t.ContainsGenericParameters).SelectMany (t => t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
			if (!field.IsInitOnly && !field.IsLiteral && (field.DeclaringType.Assembly == game || field.DeclaringType.Namespace != "UnityEngine" || typeof (Delegate).IsAssignableFrom (field.FieldType)))
				field.SetValue (null, field.FieldType.IsValueType ? Activator.CreateInstance (field.FieldType) : null);
		Example.Start (folder, platform);
	}

	/// <summary>A first start played into the tutorial, then a second start, which shows the menu.</summary>
	protected string Menu ()
	{
		Start ();
		Run ("wait 2");
		Start ();
		return Run ("wait 2");
	}

	/// <summary>The commands, one after another; what the last one shows.</summary>
	protected string Run (params string[] commands)
	{
		string shown = null;
		foreach (string command in commands)
		{
			shown = Example.Run (command);
			Assert.Empty (Engine.errors);
		}
		return shown;
	}

	protected static T Find<T> (string name) where T : class
	{
		foreach (GameObject go in Engine.Objects)
			if (go.name == name && go.GetComponent<T> () != null) return go.GetComponent<T> ();
		return null;
	}
}
