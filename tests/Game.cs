using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scene anew for each test and drives it with the example's commands.
/// </summary>
public abstract class Game
{
	protected Game()
	{
		Host.Start();
	}

	protected static string Layout
	{
		get { return GameManager.Instance.gLayout.controller.gameObject.name; }
	}

	/// <summary>
	/// Runs commands that must all be taken.
	/// </summary>
	protected static void Run(params string[] commands)
	{
		foreach(string command in commands)
			Assert.Equal("", Host.Run(command));
	}

	protected static T Get<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static void ToRoad()
	{
		Run("tap Play", "tap MapButton", "wait 1", "tap FirePoint0", "tap GoToFirePoint");
	}
}
