// Tests drive the scripts through the stand-in's frames, in the example's own scenes and typed input.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Frames : IDisposable
{
	readonly TextWriter _Out = Console.Out;
	protected readonly StringWriter Log = new StringWriter();

	protected Frames()
	{
		// Debug.Log writes to the console, so tests read the log from this writer. Console is
		// shared by the whole process, which is why tests run one at a time.
		Console.SetOut(Log);
	}

	public void Dispose()
	{
		Console.SetOut(_Out);
	}

	protected static void Play(params string[] i_Lines)
	{
		foreach (string t_Line in i_Lines)
		{
			Program.Play(t_Line);
		}
	}

	protected static GameObject Find(string i_Name)
	{
		return GameObject.Find(i_Name);
	}

	protected static T Get<T>(string i_Name) where T : Component
	{
		return GameObject.Find(i_Name).GetComponent<T>();
	}
}
