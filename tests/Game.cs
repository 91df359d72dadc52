using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using O = UnityEngine.Object;
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// The scene on an empty save in a temp folder, driven as example/Program does
static class Game
{
	static Game() { var d = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "bubble-tests")); Environment.SetEnvironmentVariable("XDG_DATA_HOME", d.FullName); CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture; }
	public static GameManager G => GameManager.Instance;
	public static DieZone DZ => DieZone.Instance;
	public static ScoreView SV => ScoreView.Instance;
	public static SaveMeView SaveMe => F<SaveMeView>();
	public static void Prefs(params object[] kv) { PlayerPrefs.DeleteAll(); for (int i = 0; i < kv.Length; i += 2) PlayerPrefs.SetInt((string)kv[i], (int)kv[i + 1]); }
	public static GameManager Load(bool clear = true) { if (clear) PlayerPrefs.DeleteAll(); Pattern.m_SpeedMultiplier = 1; MainScene.Load(); Step(); return G; }
	public static void Play() { Load(); G.LaunchNormalGame(); Step(); }
	public static void Step() => Engine.Step(1f / 60);
	public static void Wait(float s) { for (int i = 0; i < Math.Round(s * 60); i++) Step(); }
	public static int Pref(string k) => PlayerPrefs.GetInt(k, 0);
	public static void Is(GamePhase p) => Xunit.Assert.Equal(p, G.gamePhase);
	public static void Hit(Component t)
	{
		var p = Player.Instance.gameObject; Vector3 at = t.transform.position;
		t.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(p, at, (at - p.transform.position).normalized));
		t.gameObject.SendMessage("OnTriggerEnter2D", p.GetComponent<Collider2D>());
	}
	public static void Die() => DZ.gameObject.SendMessage("OnCollisionEnter2D", null);
	public static void GameOver() { Die(); SaveMe.OnGameOverButton(); }
	public static GameObject Tpl(string n) => PatternGenerator.Instance.m_Patterns.First(p => p.name == n).gameObject;
	public static GameObject Put(string n, float x = 0, float y = 0) => O.Instantiate(Tpl(n), new Vector3(x, y), Quaternion.identity);
	public static T Put<T>(string n, float x = 0, float y = 0) where T : Component => In<T>(Put(n, x, y));
	public static T In<T>(GameObject g) where T : Component => g.GetComponent<T>() ?? Kids(g.transform).Select(k => k.GetComponent<T>()).First(c => c != null);
	public static Transform[] Kids(Transform t) => Enumerable.Range(0, t.childCount).Select(t.GetChild).ToArray();
	public static T C<T>(this Component c) => c.GetComponent<T>();
	public static T C<T>(this GameObject g) => g.GetComponent<T>();
	public static T F<T>() where T : O => O.FindObjectOfType<T>();
	public static bool On(this Transform t) => t.gameObject.activeSelf;
	public static int Count<T>() where T : O => O.FindObjectsOfType<T>().Length;
	public static int Named(string n) => O.FindObjectsOfType<Transform>().Count(t => t.name == n + "(Clone)");
	public static void Lang(string c, Action a) { var ui = CultureInfo.CurrentUICulture; CultureInfo.CurrentUICulture = new CultureInfo(c); try { a(); } finally { CultureInfo.CurrentUICulture = ui; } }
	public static string Log(Action a) { var o = Console.Out; var w = new StringWriter(); Console.SetOut(w); try { a(); } finally { Console.SetOut(o); } return w + ""; }
}
