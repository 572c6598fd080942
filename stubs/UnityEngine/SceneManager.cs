// Stand-in for the engine's scene loading and player loop. Register, LoadScene, Run and SendToAll
// are the host's own members: the host registers each scene's builder, loads one, runs it for some
// seconds and sends it the messages that buttons and animation events would.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		internal class Pending
		{
			public double due;
			public int frame;
			public string name;
			public Action action;
			public MonoBehaviour owner;
			public bool routine;
			public bool atFixed;
		}

		// Each frame lasts 0.02 s of real time; the fixed step is 0.02 s of scaled time.
		private const float frameTime = 0.02f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Pending> pending = new List<Pending>();
		private static Dictionary<int, Action> builders = new Dictionary<int, Action>();
		private static bool building;
		private static double time;
		private static double fixedTime;
		private static int frame;
		internal static int fixedStep;
		internal static int loadedLevel;
		private static int loads;
		internal static AsyncOperation loading;
		internal static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		internal static HashSet<Tuple<Collider, Collider>> ignored = new HashSet<Tuple<Collider, Collider>>();

		public static void Register(int buildIndex, Action builder)
		{
			builders[buildIndex] = builder;
		}

		/// <summary>
		/// Replaces the scene with the one that the builder makes, then wakes its scripts.
		/// </summary>
		public static void LoadScene(int buildIndex)
		{
			objects = new List<GameObject>();
			pending.Clear();
			touching.Clear();
			ignored.Clear();
			loading = null;
			loadedLevel = buildIndex;
			loads++;
			building = true;
			builders[buildIndex]();
			building = false;
			ForEachScript(delegate(MonoBehaviour script) { });
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / frameTime); i++)
			{
				Frame();
			}
		}

		/// <summary>
		/// Calls the message on every script of the scene's active objects; false when none has it.
		/// </summary>
		public static bool SendToAll(string message)
		{
			bool answered = false;
			ForEachScript(delegate(MonoBehaviour script) { answered |= Call(script, message); });
			return answered;
		}

		private static void Frame()
		{
			int load = loads;
			frame++;
			Time.deltaTime = frameTime * Time.timeScale;
			time += Time.deltaTime;
			ForEachScript(delegate(MonoBehaviour script)
			{
				if (script.enabled && !script.started)
				{
					script.started = true;
					Call(script, "Start");
				}
			});
			while (fixedTime + Time.fixedDeltaTime <= time + 1e-6 && load == loads)
			{
				float deltaTime = Time.deltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				fixedTime += Time.fixedDeltaTime;
				fixedStep++;
				ForEachScript(delegate(MonoBehaviour script) { if (script.enabled) Call(script, "FixedUpdate"); });
				Physics.Step();
				RunPending(true);
				Time.deltaTime = deltaTime;
			}
			ForEachScript(delegate(MonoBehaviour script) { if (script.enabled) Call(script, "Update"); });
			RunPending(false);
			Input.wasHeld = Input.mouseButton;
			if (loading != null && load == loads)
			{
				loading.progress = Math.Min(0.9f, loading.progress + 0.01f);
				if (loading.progress >= 0.9f && loading.allowSceneActivation)
				{
					LoadScene(loading.scene);
				}
			}
		}

		/// <summary>
		/// Wakes each script of an active object once, then hands it to the action, as long as the
		/// scene stays loaded and the object active.
		/// </summary>
		private static void ForEachScript(Action<MonoBehaviour> action)
		{
			int load = loads;
			foreach (GameObject go in objects.ToArray())
			{
				foreach (Component component in go.components.ToArray())
				{
					MonoBehaviour script = component as MonoBehaviour;
					if (script == null || load != loads || !go.activeInHierarchy)
					{
						continue;
					}
					if (!script.awoken)
					{
						script.awoken = true;
						Call(script, "Awake");
					}
					action(script);
				}
			}
		}

		internal static void Added(Component component)
		{
			MonoBehaviour script = component as MonoBehaviour;
			if (script != null && !building && component.gameObject.activeInHierarchy)
			{
				script.awoken = true;
				Call(script, "Awake");
			}
		}

		internal static Pending Schedule(float delay, Action action, MonoBehaviour owner, bool routine)
		{
			Pending p = new Pending();
			p.due = time + delay;
			p.frame = frame;
			p.action = action;
			p.owner = owner;
			p.routine = routine;
			pending.Add(p);
			return p;
		}

		/// <summary>
		/// Runs what is due in scaled time and was scheduled in an earlier frame, unless its script's
		/// object is gone.
		/// </summary>
		private static void RunPending(bool atFixed)
		{
			int load = loads;
			foreach (Pending p in pending.ToArray())
			{
				if (load == loads && p.atFixed == atFixed && p.due <= time + 1e-6 && p.frame < frame && pending.Remove(p))
				{
					if (p.owner == null || !p.owner.gameObject.destroyed)
					{
						p.action();
					}
				}
			}
		}

		/// <summary>
		/// Calls the script's method of that name, private or public, with the argument if it takes
		/// one. An exception is printed and the game goes on, as in the engine.
		/// </summary>
		internal static bool Call(MonoBehaviour script, string method, object argument = null)
		{
			MethodInfo info = Array.Find(script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), m => m.Name == method);
			if (info == null)
			{
				return false;
			}
			try
			{
				object result = info.Invoke(script, info.GetParameters().Length == 0 ? null : new object[] { argument });
				if (result is System.Collections.IEnumerator)
				{
					script.StartCoroutine((System.Collections.IEnumerator)result);
				}
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
			}
			return true;
		}
	}
}
