// Stand-in for the Unity engine (UnityEngine), which is not rebuilt here: a plain world of game
// objects and components that the host (example/ or the tests) steps frame by frame, with a GUI that
// draws as lines of text and particle emitters that keep their particles' positions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The engine's part for the host: the world, the frame step, the last GUI pass and the button
	/// to press on the next one.
	/// </summary>
	public static class Host
	{
		public static List<GameObject> objects = new List<GameObject>();

		public static List<IEnumerator> coroutines = new List<IEnumerator>();

		public static List<string> guiLines = new List<string>();

		public static int pressedButton;

		internal static int buttonCount;

		public static void Reset()
		{
			objects.Clear();
			coroutines.Clear();
			guiLines.Clear();
			pressedButton = 0;
			Time.time = 0f;
			Screen.width = 1024;
			Screen.height = 768;
			Application.loadedLevelName = null;
		}

		public static void Frame(float step)
		{
			Time.deltaTime = step;
			Time.time += step;
			foreach (Component component in Components().Where(component => !component.started))
			{
				component.started = true;
				Send(component, "Start");
			}
			foreach (Component component in Components())
			{
				Send(component, "Update");
			}
			foreach (IEnumerator routine in coroutines.ToList())
			{
				if (!routine.MoveNext())
				{
					coroutines.Remove(routine);
				}
			}
			guiLines.Clear();
			buttonCount = 0;
			foreach (Component component in Components())
			{
				Send(component, "OnGUI");
			}
			pressedButton = 0;
		}

		private static List<Component> Components()
		{
			return objects.SelectMany(gameObject => gameObject.components).ToList();
		}

		/// <summary>
		/// Calls the component's method of that name, if it has one; an exception is logged, as the
		/// engine does, and false is returned only when there is no such method.
		/// </summary>
		public static bool Send(Component component, string methodName)
		{
			MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			try
			{
				method?.Invoke(component, null);
			}
			catch (TargetInvocationException exception)
			{
				Debug.Log(exception.InnerException);
			}
			return method != null;
		}
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// The component leaves its game object at once, so it is skipped from the next loop on;
		/// Unity defers destruction until after the current frame's update.
		/// </summary>
		public static void Destroy(Object component)
		{
			((Component)component).gameObject.components.Remove((Component)component);
		}
	}

	public class GameObject : Object
	{
		public Transform transform;

		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Host.objects.Add(this);
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			Host.Send(component, "Awake");
			return component;
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public Component GetComponent(string typeName)
		{
			return components.FirstOrDefault(component => component.GetType().Name == typeName);
		}

		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (Component component in components.ToList())
			{
				received |= Host.Send(component, methodName);
			}
			if (!received)
			{
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		internal bool started;

		public Transform transform
		{
			get { return gameObject.transform; }
		}
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine_Auto(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				Host.coroutines.Add(routine);
			}
		}
	}

	public class Transform : Component
	{
		public Vector3 position;

		public Vector3 eulerAngles;

		private List<Transform> children = new List<Transform>();

		private Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			// The transform joins the new parent's children without leaving the old parent's list,
			// and a null parent throws; Unity moves it between parents and takes null to detach
			// it.
			set
			{
				parentTransform = value;
				value.children.Add(this);
			}
		}

		public Transform Find(string childName)
		{
			return children.FirstOrDefault(child => child.gameObject.name == childName);
		}
	}

	public struct Vector3
	{
		public float x;

		public float y;

		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator *(Vector3 a, float factor)
		{
			return new Vector3(a.x * factor, a.y * factor, a.z * factor);
		}

		public override string ToString()
		{
			// Prints up to two decimals with trailing zeros dropped, such as (3, 2, 4), where
			// Unity prints a fixed number of decimals.
			return FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
		}
	}

	public struct Rect
	{
		public float x;

		public float y;

		public float width;

		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString()
		{
			return FormattableString.Invariant($"(x:{x:0.##}, y:{y:0.##}, width:{width:0.##}, height:{height:0.##})");
		}
	}

	public struct Color
	{
	}

	public class Font : Object
	{
	}

	public class GUISkin : Object
	{
		public Font font;
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class AsyncOperation
	{
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			bool found = Directory.Exists(folder) && Directory.EnumerateFiles(folder, Path.GetFileName(path) + ".*").Any();
			// Any file with that name gives a Font, whatever kind of file it is.
			return found ? new Font { name = Path.GetFileName(path) } : null;
		}
	}

	public static class Screen
	{
		public static int width = 1024;

		public static int height = 768;
	}

	public static class Time
	{
		public static float time;

		public static float deltaTime;
	}

	public static class Random
	{
		private static System.Random generator = new System.Random();

		public static float value
		{
			get { return generator.NextSingle(); }
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		public static string loadedLevelName;

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Debug.Log("Loaded level " + name);
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			// The level is switched at once and the returned operation holds nothing to wait on;
			// Unity loads in the background.
			LoadLevel(name);
			return new AsyncOperation();
		}
	}

	public static class GUI
	{
		public static GUISkin skin;

		public static void Box(Rect position, string text)
		{
			Host.guiLines.Add("Box " + position);
		}
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect)
		{
			Host.guiLines.Add("Area " + screenRect);
		}

		public static void EndArea()
		{
		}

		public static void BeginHorizontal()
		{
		}

		public static void EndHorizontal()
		{
		}

		public static void BeginVertical()
		{
		}

		public static void EndVertical()
		{
		}

		public static void Label(string text)
		{
			Host.guiLines.Add(text);
		}

		public static bool Button(string text)
		{
			Host.buttonCount++;
			Host.guiLines.Add("[" + Host.buttonCount + "] " + text);
			return Host.buttonCount == Host.pressedButton;
		}
	}

	/// <summary>
	/// The legacy particle emitter: its particles are positions, moved by worldVelocity each frame.
	/// </summary>
	public class EllipsoidParticleEmitter : Component
	{
		public Vector3 worldVelocity;

		public List<Vector3> particles = new List<Vector3>();

		public void Emit()
		{
			// Adds exactly one particle at the emitter's position, where Unity spawns a random
			// number of them inside the ellipsoid.
			particles.Add(transform.position);
		}

		public void Simulate(float seconds)
		{
			for (int index = 0; index < particles.Count; index++)
			{
				particles[index] = particles[index] + worldVelocity * seconds;
			}
		}

		private void Update()
		{
			Simulate(Time.deltaTime);
		}
	}
}
