// Stand-in for the Unity engine, which no registry serves: what the code calls, and the engine's loop.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
	public static implicit operator bool(Object o) => o != null;
}

public class GameObject : Object
{
	public string name;
	public string tag;
	public Transform transform;
	public bool activeSelf { get; private set; } = true;
	List<Component> components = new List<Component>();

	public GameObject(string name)
	{
		this.name = name;
		transform = AddComponent<Transform>();
		Engine.scene.Add(this);
	}

	public static GameObject Find(string name) => Engine.scene.Find(g => g.name == name && g.activeSelf);

	public void SetActive(bool value) => activeSelf = value;

	public T AddComponent<T>() where T : Component, new()
	{
		T component = new T { gameObject = this };
		components.Add(component);
		return component;
	}

	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

	/// <summary>
	/// Unlike Unity, which logs an error by default when no script has the method, this stub then
	/// just does nothing.
	/// </summary>
	public void SendMessage(string methodName, object value = null)
	{
		foreach (Component component in components)
		{
			MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke(component, value == null ? null : new[] { value });
		}
	}
}

public class Component : Object
{
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public string tag => gameObject.tag;
	public string name => gameObject.name;

	public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
	public Transform parent;
	IEnumerable<Transform> children => Engine.scene.Select(g => g.transform).Where(t => t.parent == this);
	public Transform root => parent ? parent.root : this;
	public int childCount => children.Count();

	public Transform GetChild(int index) => children.ElementAt(index);
}

public class Behaviour : Component
{
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
	public void StartCoroutine(IEnumerator routine)
	{
		if (routine.MoveNext())
			Engine.routines.Add(routine);
	}
}

public class Collider : Component
{
}

public class Collision
{
	public Collider collider;
}

public class AudioSource : Behaviour
{
	/// <summary>
	/// Play only sets a public flag that stays true; Unity's isPlaying is read-only and turns false
	/// when the clip ends.
	/// </summary>
	public bool isPlaying;

	public void Play() => isPlaying = true;
}

public struct Color
{
	public float r, g, b, a;

	public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
}

public static class Time
{
	public static float deltaTime;
}

public class WaitForSeconds
{
	public float seconds;

	public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public static class PlayerPrefs
{
	static Dictionary<string, int> ints = new Dictionary<string, int>();

	/// <summary>
	/// Values live in memory for this run only, while Unity's PlayerPrefs are saved between
	/// sessions.
	/// </summary>
	public static int GetInt(string key, int defaultValue) => ints.GetValueOrDefault(key, defaultValue);

	public static void SetInt(string key, int value) => ints[key] = value;
}

// The engine's loop: scenes, frames and coroutines.
public static class Engine
{
	public static List<GameObject> scene = new List<GameObject>();
	public static List<IEnumerator> routines = new List<IEnumerator>();

	public static void NewScene()
	{
		scene.Clear();
		routines.Clear();
	}

	public static void Frame(float deltaTime)
	{
		Time.deltaTime = deltaTime;
		foreach (IEnumerator routine in routines.ToArray())
		{
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			if (wait != null && (wait.seconds -= deltaTime) > 0)
				continue;
			if (!routine.MoveNext())
				routines.Remove(routine);
		}
	}
}
