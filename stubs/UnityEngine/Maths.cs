// Stand-in for the Unity engine (not Unity): vectors, rotations, Mathf, Random, Color and LayerMask.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float i_X, float i_Y)
		{
			x = i_X;
			y = i_Y;
		}

		public static Vector2 right
		{
			get { return new Vector2(1f, 0f); }
		}

		public static Vector2 operator +(Vector2 i_A, Vector2 i_B)
		{
			return new Vector2(i_A.x + i_B.x, i_A.y + i_B.y);
		}

		public static Vector2 operator *(Vector2 i_Vector, float i_Scale)
		{
			return new Vector2(i_Vector.x * i_Scale, i_Vector.y * i_Scale);
		}

		public static Vector2 operator *(float i_Scale, Vector2 i_Vector)
		{
			return i_Vector * i_Scale;
		}

		public static implicit operator Vector2(Vector3 i_Vector)
		{
			return new Vector2(i_Vector.x, i_Vector.y);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float i_X, float i_Y, float i_Z)
		{
			x = i_X;
			y = i_Y;
			z = i_Z;
		}

		public static Vector3 right
		{
			get { return new Vector3(1f, 0f, 0f); }
		}

		public static Vector3 up
		{
			get { return new Vector3(0f, 1f, 0f); }
		}

		public static float Dot(Vector3 i_A, Vector3 i_B)
		{
			return i_A.x * i_B.x + i_A.y * i_B.y + i_A.z * i_B.z;
		}

		public static Vector3 Lerp(Vector3 i_From, Vector3 i_To, float i_T)
		{
			return i_From + (i_To - i_From) * Mathf.Clamp01(i_T);
		}

		internal static Vector3 Cross(Vector3 i_A, Vector3 i_B)
		{
			return new Vector3(i_A.y * i_B.z - i_A.z * i_B.y, i_A.z * i_B.x - i_A.x * i_B.z, i_A.x * i_B.y - i_A.y * i_B.x);
		}

		public static Vector3 operator +(Vector3 i_A, Vector3 i_B)
		{
			return new Vector3(i_A.x + i_B.x, i_A.y + i_B.y, i_A.z + i_B.z);
		}

		public static Vector3 operator -(Vector3 i_A, Vector3 i_B)
		{
			return new Vector3(i_A.x - i_B.x, i_A.y - i_B.y, i_A.z - i_B.z);
		}

		public static Vector3 operator *(Vector3 i_Vector, float i_Scale)
		{
			return new Vector3(i_Vector.x * i_Scale, i_Vector.y * i_Scale, i_Vector.z * i_Scale);
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float i_X, float i_Y, float i_Z, float i_W)
		{
			x = i_X;
			y = i_Y;
			z = i_Z;
			w = i_W;
		}

		public static Quaternion identity
		{
			get { return new Quaternion(0f, 0f, 0f, 1f); }
		}

		// a turn of that many degrees about the axis
		internal static Quaternion AngleAxis(float i_Angle, Vector3 i_Axis)
		{
			float t_Half = i_Angle * Mathf.PI / 360f;
			Vector3 t_Axis = i_Axis * ((float)Math.Sin(t_Half) / (float)Math.Sqrt(Vector3.Dot(i_Axis, i_Axis)));
			return new Quaternion(t_Axis.x, t_Axis.y, t_Axis.z, (float)Math.Cos(t_Half));
		}

		internal static Quaternion Inverse(Quaternion i_Rotation)
		{
			return new Quaternion(-i_Rotation.x, -i_Rotation.y, -i_Rotation.z, i_Rotation.w);
		}

		public static Quaternion operator *(Quaternion i_A, Quaternion i_B)
		{
			return new Quaternion(
				i_A.w * i_B.x + i_A.x * i_B.w + i_A.y * i_B.z - i_A.z * i_B.y,
				i_A.w * i_B.y + i_A.y * i_B.w + i_A.z * i_B.x - i_A.x * i_B.z,
				i_A.w * i_B.z + i_A.z * i_B.w + i_A.x * i_B.y - i_A.y * i_B.x,
				i_A.w * i_B.w - i_A.x * i_B.x - i_A.y * i_B.y - i_A.z * i_B.z);
		}

		public static Vector3 operator *(Quaternion i_Rotation, Vector3 i_Vector)
		{
			Vector3 t_Axis = new Vector3(i_Rotation.x, i_Rotation.y, i_Rotation.z);
			Vector3 t_Turn = Vector3.Cross(t_Axis, i_Vector) * 2f;
			return i_Vector + t_Turn * i_Rotation.w + Vector3.Cross(t_Axis, t_Turn);
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;

		public static float Abs(float i_Value)
		{
			return Math.Abs(i_Value);
		}

		public static float Ceil(float i_Value)
		{
			return (float)Math.Ceiling(i_Value);
		}

		public static float Max(float i_A, float i_B)
		{
			return Math.Max(i_A, i_B);
		}

		public static float Sign(float i_Value)
		{
			return i_Value >= 0f ? 1f : -1f;
		}

		public static float Pow(float i_Value, float i_Power)
		{
			return (float)Math.Pow(i_Value, i_Power);
		}

		internal static float Clamp01(float i_Value)
		{
			return Math.Clamp(i_Value, 0f, 1f);
		}

		public static float Lerp(float i_From, float i_To, float i_T)
		{
			return i_From + (i_To - i_From) * Clamp01(i_T);
		}
	}

	public static class Random
	{
		static System.Random _Random = new System.Random();

		// max excluded
		public static int Range(int i_Min, int i_Max)
		{
			return _Random.Next(i_Min, i_Max);
		}

		/// <summary>
		/// Gives values from i_Min up to but never reaching i_Max, since NextDouble stays below 1;
		/// Unity's float Range can also return i_Max.
		/// </summary>
		public static float Range(float i_Min, float i_Max)
		{
			return i_Min + (float)_Random.NextDouble() * (i_Max - i_Min);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float i_R, float i_G, float i_B)
		{
			r = i_R;
			g = i_G;
			b = i_B;
			a = 1f;
		}

		public static Color red
		{
			get { return new Color(1f, 0f, 0f); }
		}

		public static Color green
		{
			get { return new Color(0f, 1f, 0f); }
		}

		public static Color blue
		{
			get { return new Color(0f, 0f, 1f); }
		}

		public static Color white
		{
			get { return new Color(1f, 1f, 1f); }
		}
	}

	public struct LayerMask
	{
		int _Mask;

		public static implicit operator int(LayerMask i_Mask)
		{
			return i_Mask._Mask;
		}

		public static implicit operator LayerMask(int i_Mask)
		{
			LayerMask t_Mask;
			t_Mask._Mask = i_Mask;
			return t_Mask;
		}
	}
}
