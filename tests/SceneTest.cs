using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts as a fresh install would: game time at 0, nothing stored, and a store not yet set up.</summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		Engine.frame = 0;
		PlayerPrefs.DeleteAll();
		UnityPurchasing.paying = false;
		foreach (string field in new[] { "m_StoreController", "m_StoreExtensionProvider" })
			typeof(MyIAPManager).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Engine.log.Clear();
	}

	protected static void Open(string scene, float aspect = 1.78f) => Player.Open(scene, aspect);

	protected static void Run(params string[] commands)
	{
		foreach (string command in commands) Player.Run(command);
	}

	protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
