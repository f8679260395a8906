using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh run of the start program; what it prints is kept for the test to read.</summary>
public abstract class Run
{
	readonly StringWriter output = new StringWriter();

	protected Run()
	{
		Console.SetOut(output);
		Host.Boot();
	}

	protected static void Do(params string[] commands)
	{
		foreach (var command in commands) Host.Run(command);
	}

	/// <summary>What was printed since the last call.</summary>
	protected string Said()
	{
		string said = output.ToString();
		output.GetStringBuilder().Clear();
		return said;
	}

	protected static string Scene => Engine.sceneName;

	protected static bool Active(string name) => GameObject.Find(name) != null;

	protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

	/// <summary>From the splash through the menus into a level, with the levels before it won.</summary>
	protected static void Play(int level)
	{
		PlayerPrefs.SetInt("UnlockedLevel", level);
		Do("wait 3.1", "tap Play", "tap NextBtn");
		for (int page = 0; page < (level - 1) / 4; page++) Do("tap RightBtn");
		Do("tap Level" + level);
	}
}
