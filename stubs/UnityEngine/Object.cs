// Stand-in for the Unity engine (not Unity): objects, components and transforms, as the scripts use them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
#pragma warning disable 660, 661
	public class Object
	{
		internal bool _Destroyed;

		// a destroyed object equals null and is false as a bool
		public static bool operator ==(Object i_A, Object i_B)
		{
			bool t_ANull = (object)i_A == null || i_A._Destroyed;
			bool t_BNull = (object)i_B == null || i_B._Destroyed;
			return t_ANull || t_BNull ? t_ANull && t_BNull : ReferenceEquals(i_A, i_B);
		}

		public static bool operator !=(Object i_A, Object i_B)
		{
			return !(i_A == i_B);
		}

		public static implicit operator bool(Object i_Object)
		{
			return i_Object != null;
		}

		// takes effect at the end of the frame
		public static void Destroy(Object i_Object)
		{
			// Only a GameObject can be destroyed in this stub: a component fails the cast and
			// throws, whereas Unity removes just that component.
			Host._Doomed.Add((GameObject)i_Object);
		}

		public static void DontDestroyOnLoad(Object i_Object)
		{
			Transform t_Transform = i_Object is GameObject ? ((GameObject)i_Object).transform : ((Component)i_Object).transform;
			// Climbs to the root and keeps it, so a child passed here keeps its whole hierarchy;
			// Unity applies DontDestroyOnLoad only to root objects and warns for others.
			while (t_Transform._Parent != null)
			{
				t_Transform = t_Transform._Parent;
			}
			t_Transform.gameObject._Kept = true;
		}

		public static Object Instantiate(Object i_Original)
		{
			Transform t_Source = Source(i_Original).transform;
			return Instantiate(i_Original, t_Source.position, t_Source.rotation);
		}

		// copies the object with its children and components into the scene; given a component, returns the copy's
		public static Object Instantiate(Object i_Original, Vector3 i_Position, Quaternion i_Rotation)
		{
			GameObject t_Source = Source(i_Original);
			GameObject t_Copy = t_Source.Copy(null);
			t_Copy.name = t_Source.name + "(Clone)";
			t_Copy.transform.position = i_Position;
			t_Copy.transform.rotation = i_Rotation;
			foreach (GameObject t_Object in t_Copy.Tree())
			{
				foreach (Component t_Component in t_Object._Components.ToArray())
				{
					if (t_Component is MonoBehaviour)
					{
						Host.Call((MonoBehaviour)t_Component, "Awake");
					}
				}
			}
			return i_Original is GameObject ? t_Copy : t_Copy._Components[t_Source._Components.IndexOf((Component)i_Original)];
		}

		static GameObject Source(Object i_Original)
		{
			return i_Original is GameObject ? (GameObject)i_Original : ((Component)i_Original).gameObject;
		}

		public static Object FindObjectOfType(Type i_Type)
		{
			List<Component> t_Found = Host.Components(i_Type);
			return t_Found.Count > 0 ? t_Found[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Host.Components(typeof(T)).ConvertAll(t_Component => (T)(Object)t_Component).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		public string name;
		public string tag = "Untagged";
		public int layer;
		internal bool _ActiveSelf = true;
		internal bool _Kept;
		internal bool _Prefab;
		internal List<Component> _Components = new List<Component>();

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string i_Name)
		{
			name = i_Name;
			Add(new Transform());
			Host._Objects.Add(this);
		}

		public Transform transform
		{
			get { return (Transform)_Components[0]; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeInHierarchy
		{
			get { return _ActiveSelf && (transform._Parent == null || transform._Parent.gameObject.activeInHierarchy); }
		}

		// prefabs the host makes, and their children, are not in the scene
		internal bool InScene
		{
			get { return !_Destroyed && (transform._Parent == null ? !_Prefab : transform._Parent.gameObject.InScene); }
		}

		public Collider2D collider2D
		{
			get { return GetComponent<Collider2D>(); }
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public void SetActive(bool i_Value)
		{
			// Only sets the flag in this stub; Unity also calls OnEnable or OnDisable on the
			// object's behaviours.
			_ActiveSelf = i_Value;
		}

		public bool CompareTag(string i_Tag)
		{
			// A tag that is not defined just compares false in this stub, unlike Unity, which
			// throws.
			return tag == i_Tag;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		// runs Awake at once, after adding a [RequireComponent] type that is missing
		Component AddComponent(Type i_Type)
		{
			foreach (RequireComponent t_Required in i_Type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(t_Required._Type) == null)
				{
					AddComponent(t_Required._Type);
				}
			}
			Component t_Component = Add((Component)Activator.CreateInstance(i_Type));
			if (t_Component is MonoBehaviour)
			{
				Host.Call((MonoBehaviour)t_Component, "Awake");
			}
			return t_Component;
		}

		Component Add(Component i_Component)
		{
			i_Component._GameObject = this;
			_Components.Add(i_Component);
			i_Component.Created();
			return i_Component;
		}

		public Component GetComponent(Type i_Type)
		{
			return _Components.Find(i_Type.IsInstanceOfType);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			foreach (GameObject t_Object in Tree())
			{
				T t_Found = t_Object.GetComponent<T>();
				if (t_Object.activeInHierarchy && t_Found != null)
				{
					return t_Found;
				}
			}
			return null;
		}

		public void SendMessage(string i_Name, object i_Value)
		{
			Host.Message(this, i_Name, i_Value);
		}

		public static GameObject Find(string i_Name)
		{
			return Host.Scene().Find(t_Object => t_Object.name == i_Name);
		}

		public static GameObject FindGameObjectWithTag(string i_Tag)
		{
			return Host.Scene().Find(t_Object => t_Object.tag == i_Tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string i_Tag)
		{
			return Host.Scene().FindAll(t_Object => t_Object.tag == i_Tag).ToArray();
		}

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (Transform t_Child in transform._Children.ToArray())
			{
				foreach (GameObject t_Object in t_Child.gameObject.Tree())
				{
					yield return t_Object;
				}
			}
		}

		// a copy with its children and components, their fields copied
		internal GameObject Copy(Transform i_Parent)
		{
			GameObject t_Copy = new GameObject(name);
			t_Copy.tag = tag;
			t_Copy.layer = layer;
			t_Copy._ActiveSelf = _ActiveSelf;
			t_Copy.transform.parent = i_Parent;
			t_Copy.transform._LocalPosition = transform._LocalPosition;
			t_Copy.transform._LocalRotation = transform._LocalRotation;
			foreach (Component t_Component in _Components.GetRange(1, _Components.Count - 1))
			{
				t_Copy.Add(t_Component.Clone());
			}
			foreach (Transform t_Child in transform._Children)
			{
				t_Child.gameObject.Copy(t_Copy.transform);
			}
			return t_Copy;
		}

		// marks the object, its children and their components destroyed
		internal void Drop()
		{
			foreach (GameObject t_Object in Tree())
			{
				t_Object._Destroyed = true;
				t_Object._Components.ForEach(t_Component => t_Component._Destroyed = true);
			}
		}
	}

	public class Component : Object
	{
		internal GameObject _GameObject;

		public GameObject gameObject
		{
			get { return _GameObject; }
		}

		public Transform transform
		{
			get { return _GameObject.transform; }
		}

		public Rigidbody2D rigidbody2D
		{
			get { return _GameObject.GetComponent<Rigidbody2D>(); }
		}

		public AudioSource audio
		{
			get { return _GameObject.GetComponent<AudioSource>(); }
		}

		public Component GetComponent(Type i_Type)
		{
			return _GameObject.GetComponent(i_Type);
		}

		internal virtual void Created()
		{
		}

		internal Component Clone()
		{
			// A shallow copy: fields that point at the original's objects or components keep
			// pointing there, whereas Unity's Instantiate redirects references within the copied
			// hierarchy to the copies.
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool _Started;

		// calls the named method after that many seconds of game time
		public void Invoke(string i_Name, float i_Time)
		{
			Host._Invokes.Add((Time._Now + i_Time, this, i_Name));
		}
	}

	public class Transform : Component
	{
		internal Vector3 _LocalPosition;
		internal Quaternion _LocalRotation = Quaternion.identity;
		internal Transform _Parent;
		internal List<Transform> _Children = new List<Transform>();

		public Vector3 localPosition
		{
			get { return _LocalPosition; }
			set { _LocalPosition = value; }
		}

		public Vector3 position
		{
			get { return _Parent == null ? _LocalPosition : _Parent.position + _Parent.rotation * _LocalPosition; }
			set { _LocalPosition = _Parent == null ? value : Quaternion.Inverse(_Parent.rotation) * (value - _Parent.position); }
		}

		public Quaternion rotation
		{
			get { return _Parent == null ? _LocalRotation : _Parent.rotation * _LocalRotation; }
			set { _LocalRotation = _Parent == null ? value : Quaternion.Inverse(_Parent.rotation) * value; }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}

		// keeps the world position and rotation
		public Transform parent
		{
			get { return _Parent; }
			set
			{
				Vector3 t_Position = position;
				Quaternion t_Rotation = rotation;
				if (_Parent != null)
				{
					_Parent._Children.Remove(this);
				}
				_Parent = value;
				if (value != null)
				{
					value._Children.Add(this);
				}
				position = t_Position;
				rotation = t_Rotation;
			}
		}

		// direct children, inactive ones too
		public Transform Find(string i_Name)
		{
			// Matches one exact name among direct children; Unity also accepts a path with '/' to
			// reach deeper children.
			return _Children.Find(t_Child => t_Child.gameObject.name == i_Name);
		}

		public Transform FindChild(string i_Name)
		{
			return Find(i_Name);
		}

		public void Rotate(Vector3 i_Axis, float i_Angle)
		{
			_LocalRotation = _LocalRotation * Quaternion.AngleAxis(i_Angle, i_Axis);
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type _Type;

		public RequireComponent(Type i_Type)
		{
			_Type = i_Type;
		}
	}
}
