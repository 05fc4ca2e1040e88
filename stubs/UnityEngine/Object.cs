// Stand-in for Unity's engine (UnityEngine): objects, their components and the list of live ones.
// Destroy acts at once, as DestroyImmediate does; a destroyed object equals null and converts to false.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
	private static readonly List<Object> live = new List<Object>();
	private bool destroyed;

	public string name { get; set; }

	internal void _Live()
	{
		live.Add(this);
	}

	internal virtual bool _IsActive()
	{
		return true;
	}

	internal virtual void _OnDestroy()
	{
	}

	public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
	{
		return live.OfType<T>().Where(o => includeInactive || o._IsActive()).ToArray();
	}

	public static void Destroy(Object obj)
	{
		DestroyImmediate(obj);
	}

	public static void DestroyImmediate(Object obj)
	{
		if (obj)
		{
			obj.destroyed = true;
			live.Remove(obj);
			obj._OnDestroy();
		}
	}

	/// <summary>
	/// The rotation is ignored here and only a GameObject can be cloned. Unity applies the rotation
	/// and clones any Object.
	/// </summary>
	public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
	{
		return (T)(Object)(original as GameObject)._Clone(position);
	}

	public static implicit operator bool(Object obj)
	{
		return obj is not null && !obj.destroyed;
	}

	public static bool operator ==(Object a, Object b)
	{
		return ReferenceEquals(a, b) || (a is null || b is null) && !a && !b;
	}

	public static bool operator !=(Object a, Object b)
	{
		return !(a == b);
	}
}

public class GameObject : Object
{
	internal readonly List<Component> components = new List<Component>();
	private bool activeSelf = true;

	public Transform transform { get; }

	public GameObject(string name = "New Game Object")
	{
		this.name = name;
		_Live();
		transform = AddComponent<Transform>();
	}

	public static GameObject Find(string name)
	{
		return FindObjectsOfType<GameObject>().FirstOrDefault(o => o.name == name);
	}

	public T GetComponent<T>() where T : Component
	{
		return components.OfType<T>().FirstOrDefault();
	}

	public T[] GetComponents<T>() where T : Component
	{
		return components.OfType<T>().ToArray();
	}

	public T AddComponent<T>() where T : Component, new()
	{
		return _Attach(new T());
	}

	public void SetActive(bool value)
	{
		activeSelf = value;
	}

	private T _Attach<T>(T component) where T : Component
	{
		component.gameObject = this;
		components.Add(component);
		component._Live();
		return component;
	}

	internal GameObject _Clone(Vector3 position)
	{
		GameObject copy = new GameObject(name + "(Clone)");
		copy.activeSelf = activeSelf;
		copy.transform.position = position;
		copy.transform.localScale = transform.localScale;
		foreach (Component component in components.Where(c => c != transform))
		{
			copy._Attach(component._Copy());
		}
		return copy;
	}

	/// <summary>
	/// Only this object's own flag counts. Unity also treats an object under an inactive parent as
	/// inactive.
	/// </summary>
	internal override bool _IsActive()
	{
		return activeSelf;
	}

	internal override void _OnDestroy()
	{
		foreach (Component component in components.ToList())
		{
			DestroyImmediate(component);
		}
	}
}

public class Component : Object
{
	public GameObject gameObject { get; internal set; }

	public Transform transform => gameObject.transform;

	public T GetComponent<T>() where T : Component
	{
		return gameObject.GetComponent<T>();
	}

	internal Component _Copy()
	{
		return (Component)MemberwiseClone();
	}

	internal override bool _IsActive()
	{
		return gameObject._IsActive();
	}

	internal override void _OnDestroy()
	{
		gameObject.components.Remove(this);
	}
}

public class MonoBehaviour : Component
{
}

public class Transform : Component
{
	private readonly List<Transform> children = new List<Transform>();
	private Transform parentTransform;

	public Vector3 position;
	public Vector3 localScale = new Vector3(1, 1, 1);

	public Transform parent
	{
		get { return parentTransform; }
		set
		{
			// This only records the parent. In Unity a child also moves with its parent.
			parentTransform = value;
			value.children.Add(this);
		}
	}

	public Transform GetChild(int index)
	{
		return children[index];
	}
}
