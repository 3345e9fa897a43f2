// Stand-in for the Unity engine (not Unity): particles, the animator, the camera and audio, with no rendering
// or sound; and a stand-in for the microphone device, which hears what the host says it hears.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float startSize = 1f;
		public float startSpeed = 5f;
		public float startLifetime = 5f;
		public float gravityModifier;
		public bool enableEmission = true;
		float _PlayTime;

		internal override void Created()
		{
			_PlayTime = Time._Now;
		}

		public void Play()
		{
			_PlayTime = Time._Now;
		}

		// until startLifetime has passed since it was made or played
		public bool IsAlive()
		{
			return Time._Now - _PlayTime < startLifetime;
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, object> _Parameters = new Dictionary<string, object>();

		public void SetFloat(string i_Name, float i_Value)
		{
			_Parameters[i_Name] = i_Value;
		}

		public void SetBool(string i_Name, bool i_Value)
		{
			_Parameters[i_Name] = i_Value;
		}

		/// <summary>
		/// An unset parameter throws here (a missing key, or a bad cast for the wrong type), unlike
		/// Unity, which warns and returns 0 or false.
		/// </summary>
		public float GetFloat(string i_Name)
		{
			return (float)_Parameters[i_Name];
		}

		public bool GetBool(string i_Name)
		{
			return (bool)_Parameters[i_Name];
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
	}

	public class AudioClip : Object
	{
		internal float[] _Samples;
		internal int _Frequency;
		internal int _Position;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		bool _Playing;

		public void Play()
		{
			_Playing = true;
		}

		// the latest samples of the clip being played
		public void GetOutputData(float[] i_Samples, int i_Channel)
		{
			for (int i = 0; i < i_Samples.Length; i++)
			{
				int t_Length = _Playing && clip != null ? clip._Samples.Length : 0;
				i_Samples[i] = t_Length == 0 ? 0f : clip._Samples[((clip._Position - i_Samples.Length + i) % t_Length + t_Length) % t_Length];
			}
		}
	}

	// The device: it hears a 440 Hz tone of the amplitude the host sets, and records it into a looping clip.
	public static class Microphone
	{
		public static float Amplitude;
		internal static AudioClip _Clip;
		static long _Heard;

		// recording as soon as it returns: the device hands over its first buffer at once
		public static AudioClip Start(string i_Device, bool i_Loop, int i_LengthSec, int i_Frequency)
		{
			_Clip = new AudioClip { _Samples = new float[i_LengthSec * i_Frequency], _Frequency = i_Frequency };
			Hear(1024);
			return _Clip;
		}

		public static int GetPosition(string i_Device)
		{
			return _Clip == null ? 0 : _Clip._Position;
		}

		internal static void Record(float i_Seconds)
		{
			if (_Clip != null)
			{
				Hear((int)(i_Seconds * _Clip._Frequency));
			}
		}

		static void Hear(int i_Count)
		{
			for (int i = 0; i < i_Count; i++, _Heard++)
			{
				_Clip._Samples[_Clip._Position] = Amplitude * (float)Math.Sin(2.0 * Math.PI * 440.0 * _Heard / _Clip._Frequency);
				_Clip._Position = (_Clip._Position + 1) % _Clip._Samples.Length;
			}
		}
	}
}
