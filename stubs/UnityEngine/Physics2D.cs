// Stand-in for Unity's 2D physics (not Unity): bodies move by their velocity, box colliders are tested for
// overlap after each step and send trigger messages; no gravity, no collision response.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;

		// force over a mass of 1, times the step
		public void AddForce(Vector2 i_Force)
		{
			velocity = velocity + i_Force * Time.deltaTime;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);
		public Vector2 center;

		// the centre in the world, turned by the object's rotation
		internal Vector3 WorldCenter()
		{
			return transform.position + transform.rotation * new Vector3(center.x, center.y, 0f);
		}
	}

	public static class Physics2D
	{
		internal static HashSet<(Collider2D, Collider2D)> _Ignored = new HashSet<(Collider2D, Collider2D)>();
		internal static HashSet<(Collider2D, Collider2D)> _Touching = new HashSet<(Collider2D, Collider2D)>();

		public static void IgnoreCollision(Collider2D i_A, Collider2D i_B, bool i_Ignore)
		{
			if (i_Ignore)
			{
				_Ignored.Add((i_A, i_B));
				_Ignored.Add((i_B, i_A));
			}
			else
			{
				_Ignored.Remove((i_A, i_B));
				_Ignored.Remove((i_B, i_A));
			}
		}

		public static bool GetIgnoreCollision(Collider2D i_A, Collider2D i_B)
		{
			return _Ignored.Contains((i_A, i_B));
		}

		// a collider on a layer in the mask within the radius of the point, else null
		public static Collider2D OverlapCircle(Vector2 i_Point, float i_Radius, int i_LayerMask)
		{
			foreach (BoxCollider2D t_Box in Boxes())
			{
				Vector3 t_Center = t_Box.WorldCenter();
				float t_X = Mathf.Max(Mathf.Abs(i_Point.x - t_Center.x) - t_Box.size.x / 2f, 0f);
				float t_Y = Mathf.Max(Mathf.Abs(i_Point.y - t_Center.y) - t_Box.size.y / 2f, 0f);
				if (((i_LayerMask >> t_Box.gameObject.layer) & 1) == 1 && t_X * t_X + t_Y * t_Y <= i_Radius * i_Radius)
				{
					return t_Box;
				}
			}
			return null;
		}

		// one step: move the bodies, then send Enter, Stay and Exit for each overlapping pair with a trigger in it
		internal static void Step(float i_DeltaTime)
		{
			foreach (Rigidbody2D t_Body in Host.Components(typeof(Rigidbody2D)))
			{
				if (!t_Body.isKinematic)
				{
					t_Body.transform.position += new Vector3(t_Body.velocity.x, t_Body.velocity.y, 0f) * i_DeltaTime;
				}
			}
			List<BoxCollider2D> t_Boxes = Boxes();
			HashSet<(Collider2D, Collider2D)> t_Touching = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < t_Boxes.Count; i++)
			{
				for (int j = i + 1; j < t_Boxes.Count; j++)
				{
					BoxCollider2D t_A = t_Boxes[i];
					BoxCollider2D t_B = t_Boxes[j];
					Vector3 t_Distance = t_A.WorldCenter() - t_B.WorldCenter();
					if ((t_A.isTrigger || t_B.isTrigger) && !_Ignored.Contains((t_A, t_B))
					    && Mathf.Abs(t_Distance.x) < (t_A.size.x + t_B.size.x) / 2f && Mathf.Abs(t_Distance.y) < (t_A.size.y + t_B.size.y) / 2f)
					{
						t_Touching.Add((t_A, t_B));
					}
				}
			}
			foreach ((Collider2D, Collider2D) t_Pair in t_Touching)
			{
				Send(t_Pair, Touching(_Touching, t_Pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
			}
			foreach ((Collider2D, Collider2D) t_Pair in _Touching)
			{
				if (!Touching(t_Touching, t_Pair))
				{
					Send(t_Pair, "OnTriggerExit2D");
				}
			}
			_Touching = t_Touching;
		}

		static bool Touching(HashSet<(Collider2D, Collider2D)> i_Pairs, (Collider2D, Collider2D) i_Pair)
		{
			return i_Pairs.Contains(i_Pair) || i_Pairs.Contains((i_Pair.Item2, i_Pair.Item1));
		}

		static void Send((Collider2D, Collider2D) i_Pair, string i_Message)
		{
			if (i_Pair.Item1 != null && i_Pair.Item2 != null)
			{
				Host.Message(i_Pair.Item1.gameObject, i_Message, i_Pair.Item2);
				Host.Message(i_Pair.Item2.gameObject, i_Message, i_Pair.Item1);
			}
		}

		static List<BoxCollider2D> Boxes()
		{
			return Host.Components(typeof(BoxCollider2D)).ConvertAll(t_Box => (BoxCollider2D)t_Box).FindAll(t_Box => t_Box.enabled);
		}
	}
}
