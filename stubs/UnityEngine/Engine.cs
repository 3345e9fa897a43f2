// Stand-in for the Unity engine (not Unity): the player's frame loop and scene loading that the host drives,
// with Time, Input, Application and Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		// builds the named scene, as the host loads it
		public static Action<string> SceneBuilder;

		internal static List<GameObject> _Objects = new List<GameObject>();
		internal static List<GameObject> _Doomed = new List<GameObject>();
		internal static List<(float, MonoBehaviour, string)> _Invokes = new List<(float, MonoBehaviour, string)>();
		// a Start written as a coroutine: run to its first yield, then on each frame after Update
		static List<(MonoBehaviour, IEnumerator)> _Routines = new List<(MonoBehaviour, IEnumerator)>();
		internal static string _NextLevel;
		static Dictionary<(Type, string), MethodInfo> _Methods = new Dictionary<(Type, string), MethodInfo>();

		// an object kept out of the scene (not found, not updated) until copied
		public static GameObject Prefab(string i_Name)
		{
			GameObject t_Prefab = new GameObject(i_Name);
			t_Prefab._Prefab = true;
			return t_Prefab;
		}

		// a fresh start: every object dropped without messages, time, input and the microphone back to nothing
		public static void Reset()
		{
			_Objects.ForEach(t_Object => t_Object.Drop());
			_Objects.Clear();
			_Doomed.Clear();
			_Invokes.Clear();
			_Routines.Clear();
			_NextLevel = null;
			Application.loadedLevelName = null;
			Time._Now = 0f;
			Input.Set(new string[0], new Dictionary<string, float>());
			Physics2D._Ignored.Clear();
			Physics2D._Touching.Clear();
			Microphone.Amplitude = 0f;
			Microphone._Clip = null;
		}

		// destroys every object not kept, then has the builder make the named scene
		public static void LoadLevel(string i_Name)
		{
			_Objects.FindAll(t_Object => t_Object.transform._Parent == null && !t_Object._Kept).ForEach(DestroyNow);
			_Objects.RemoveAll(t_Object => t_Object._Destroyed);
			Application.loadedLevelName = i_Name;
			SceneBuilder(i_Name);
		}

		// plays one frame with these buttons and axes held
		public static void Frame(float i_DeltaTime, ICollection<string> i_Buttons, IDictionary<string, float> i_Axes)
		{
			Input.Set(i_Buttons, i_Axes);
			Time.deltaTime = i_DeltaTime;
			Time._Now += i_DeltaTime;
			Microphone.Record(i_DeltaTime);
			List<Component> t_Behaviours = Components(typeof(MonoBehaviour));
			foreach (MonoBehaviour t_Behaviour in t_Behaviours)
			{
				if (!t_Behaviour._Started && Live(t_Behaviour))
				{
					t_Behaviour._Started = true;
					IEnumerator t_Routine = Call(t_Behaviour, "Start") as IEnumerator;
					if (t_Routine != null && t_Routine.MoveNext())
					{
						_Routines.Add((t_Behaviour, t_Routine));
					}
				}
			}
			// FixedUpdate runs exactly once per frame here, with the frame's deltaTime, unlike
			// Unity, which runs it zero or more times per frame on a fixed step.
			Send(t_Behaviours, "FixedUpdate");
			Physics2D.Step(i_DeltaTime);
			Send(t_Behaviours, "Update");
			_Routines.RemoveAll(t_Routine => t_Routine.Item1 == null || !t_Routine.Item2.MoveNext());
			foreach ((float, MonoBehaviour, string) t_Invoke in _Invokes.FindAll(t_Due => t_Due.Item1 <= Time._Now))
			{
				_Invokes.Remove(t_Invoke);
				if (t_Invoke.Item2 != null)
				{
					Call(t_Invoke.Item2, t_Invoke.Item3);
				}
			}
			_Doomed.ForEach(DestroyNow);
			_Doomed.Clear();
			_Objects.RemoveAll(t_Object => t_Object._Destroyed);
			if (_NextLevel != null)
			{
				string t_Level = _NextLevel;
				_NextLevel = null;
				LoadLevel(t_Level);
			}
		}

		static void Send(List<Component> i_Behaviours, string i_Name)
		{
			foreach (MonoBehaviour t_Behaviour in i_Behaviours)
			{
				if (t_Behaviour._Started && Live(t_Behaviour))
				{
					Call(t_Behaviour, i_Name);
				}
			}
		}

		static bool Live(MonoBehaviour i_Behaviour)
		{
			return i_Behaviour != null && i_Behaviour.enabled && i_Behaviour.gameObject.activeInHierarchy && i_Behaviour.gameObject.InScene;
		}

		static void DestroyNow(GameObject i_Object)
		{
			if (i_Object._Destroyed)
			{
				return;
			}
			foreach (GameObject t_Object in i_Object.Tree())
			{
				Message(t_Object, "OnDestroy", null);
			}
			if (i_Object.transform._Parent != null)
			{
				i_Object.transform._Parent._Children.Remove(i_Object.transform);
			}
			i_Object.Drop();
		}

		// calls the named method on every enabled MonoBehaviour of an active object, private ones too
		internal static void Message(GameObject i_Object, string i_Name, object i_Value)
		{
			foreach (Component t_Component in i_Object._Components.ToArray())
			{
				if (t_Component is MonoBehaviour && Live((MonoBehaviour)t_Component))
				{
					Call((MonoBehaviour)t_Component, i_Name, i_Value);
				}
			}
		}

		internal static object Call(MonoBehaviour i_Behaviour, string i_Name, object i_Value = null)
		{
			Type t_Type = i_Behaviour.GetType();
			MethodInfo t_Method;
			if (!_Methods.TryGetValue((t_Type, i_Name), out t_Method))
			{
				for (Type t_Class = t_Type; t_Method == null && t_Class != typeof(MonoBehaviour); t_Class = t_Class.BaseType)
				{
					t_Method = t_Class.GetMethod(i_Name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				}
				_Methods[(t_Type, i_Name)] = t_Method;
			}
			if (t_Method != null)
			{
				object[] t_Arguments = t_Method.GetParameters().Length == 0 ? null : new object[] { i_Value };
				return t_Method.Invoke(i_Behaviour, BindingFlags.DoNotWrapExceptions, null, t_Arguments, null);
			}
			return null;
		}

		internal static List<GameObject> Scene()
		{
			return _Objects.FindAll(t_Object => t_Object.InScene && t_Object.activeInHierarchy);
		}

		// the components of that type on the scene's active objects
		internal static List<Component> Components(Type i_Type)
		{
			List<Component> t_Found = new List<Component>();
			foreach (GameObject t_Object in Scene())
			{
				t_Found.AddRange(t_Object._Components.FindAll(i_Type.IsInstanceOfType));
			}
			return t_Found;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		internal static float _Now;
	}

	public static class Input
	{
		static HashSet<string> _Held = new HashSet<string>();
		static HashSet<string> _HeldBefore = new HashSet<string>();
		static IDictionary<string, float> _Axes;

		internal static void Set(ICollection<string> i_Buttons, IDictionary<string, float> i_Axes)
		{
			_HeldBefore = _Held;
			_Held = new HashSet<string>(i_Buttons);
			_Axes = i_Axes;
		}

		/// <summary>
		/// An unknown button name gives false here, unlike Unity, which throws for a button not set
		/// up.
		/// </summary>
		public static bool GetButton(string i_Name)
		{
			return _Held.Contains(i_Name);
		}

		// the first frame the button is held
		public static bool GetButtonDown(string i_Name)
		{
			return _Held.Contains(i_Name) && !_HeldBefore.Contains(i_Name);
		}

		/// <summary>
		/// An axis with no value gives 0 in this stub, unlike Unity, which throws for an axis not
		/// set up in the input settings.
		/// </summary>
		public static float GetAxis(string i_Name)
		{
			float t_Value;
			return _Axes.TryGetValue(i_Name, out t_Value) ? t_Value : 0f;
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		// at the end of the frame
		public static void LoadLevel(string i_Name)
		{
			Host._NextLevel = i_Name;
		}
	}

	public static class Debug
	{
		public static void Log(object i_Message)
		{
			Console.WriteLine(i_Message);
		}

		public static void LogError(object i_Message)
		{
			Console.WriteLine("Error: " + i_Message);
		}
	}
}
