/*
 * Static helpers that drive a loaded Unity scene from xUnit tests: they point save data at a temp
 * folder, reset prefs, load the main scene and advance it in fixed 1/60-second frames. They also
 * spawn copies of the pattern generator's templates and look up or count live objects. Culture and
 * console output are swapped for the length of an action and put back afterwards. Most helpers
 * work only after LoadScene or Play has loaded the scene.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// The scene on an empty save in a temp folder, driven as example/Program does
static class Game
{
	/// <summary>
	/// Runs once before first use, so every test shares one temp data folder and starts from the
	/// invariant UI culture whatever the machine's locale.
	/// </summary>
	static Game()
	{
		var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "bubble-tests"));
		Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder.FullName);
		CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
	}

	public static GameManager Manager => GameManager.Instance;
	public static SaveMeView SaveMe => Find<SaveMeView>();

	// Clears the saved prefs, then sets the given key, value pairs
	public static void SetPrefs(params object[] keysAndValues)
	{
		PlayerPrefs.DeleteAll();
		// Arguments must alternate string key and int value; an odd count throws at i + 1 and a
		// non-int value throws on the cast, e.g. ("A", 1, "B", 2) sets two keys.
		for (int i = 0; i < keysAndValues.Length; i += 2)
			PlayerPrefs.SetInt((string)keysAndValues[i], (int)keysAndValues[i + 1]);
	}

	/// <summary>
	/// A missing key reads as 0.
	/// </summary>
	public static int GetPref(string key) => PlayerPrefs.GetInt(key, 0);

	public static GameManager LoadScene(bool clearPrefs = true)
	{
		if (clearPrefs)
			PlayerPrefs.DeleteAll();
		// The multiplier is static and outlives scene loads, so a challenge that left it at 1.5
		// would otherwise slow or speed the next test.
		Pattern.m_SpeedMultiplier = 1;
		MainScene.Load();
		Step();
		return Manager;
	}

	public static void Play()
	{
		LoadScene();
		Manager.LaunchNormalGame();
		Step();
	}

	public static void Step() => Engine.Step(1f / 60);

	public static void Wait(float seconds)
	{
		// The frame count is rounded, e.g. Wait(.25f) is 15 steps and Wait(.6f) is 36; anything
		// under 1/120 second steps nothing.
		for (int i = 0; i < Math.Round(seconds * 60); i++)
			Step();
	}

	public static void AssertPhase(GamePhase phase) => Xunit.Assert.Equal(phase, Manager.gamePhase);

	// The player touches the target, as the start's `hit` does
	public static void Hit(Component target) => Program.Touch(target);

	// Something reaches the bubble
	public static void Die() => DieZone.Instance.gameObject.SendMessage("OnCollisionEnter2D", null);

	/// <summary>
	/// Throws if no save-me view appears after the death, since Find then returns null.
	/// </summary>
	public static void GameOver()
	{
		Die();
		SaveMe.OnGameOverButton();
	}

	/// <summary>
	/// First throws if no template has this name.
	/// </summary>
	public static GameObject Template(string name) => PatternGenerator.Instance.m_Patterns.First(p => p.name == name).gameObject;

	public static GameObject Spawn(string name, float x = 0, float y = 0) => Object.Instantiate(Template(name), new Vector3(x, y), Quaternion.identity);

	public static T Spawn<T>(string name, float x = 0, float y = 0) where T : Component => InSelfOrChildren<T>(Spawn(name, x, y));

	/// <summary>
	/// Looks on the object first, then only its direct children, and throws if none has the
	/// component.
	/// </summary>
	public static T InSelfOrChildren<T>(GameObject obj) where T : Component =>
		obj.GetComponent<T>() ?? Children(obj.transform).Select(child => child.GetComponent<T>()).First(c => c != null);

	public static Transform[] Children(Transform parent) => Enumerable.Range(0, parent.childCount).Select(parent.GetChild).ToArray();

	public static T Get<T>(this Component component) => component.GetComponent<T>();
	public static T Get<T>(this GameObject obj) => obj.GetComponent<T>();
	public static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
	public static bool IsShown(this Transform t) => t.gameObject.activeSelf;
	public static int CountObjects<T>() where T : Object => Object.FindObjectsOfType<T>().Length;
	/// <summary>
	/// Counts instantiated copies by the "(Clone)" suffix Instantiate adds.
	/// </summary>
	public static int CountClones(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.name == name + "(Clone)");

	public static void WithCulture(string culture, Action action)
	{
		var saved = CultureInfo.CurrentUICulture;
		CultureInfo.CurrentUICulture = new CultureInfo(culture);
		try
		{
			action();
		}
		finally
		{
			// Restored in finally so a failing assertion still leaves the next test on the old
			// culture.
			CultureInfo.CurrentUICulture = saved;
		}
	}

	// What the action prints to the console
	public static string CaptureOutput(Action action)
	{
		var saved = Console.Out;
		var writer = new StringWriter();
		Console.SetOut(writer);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(saved);
		}
		// Captured text is lost if the action throws, though the console is still restored.
		return writer + "";
	}
}
