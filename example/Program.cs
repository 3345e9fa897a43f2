// The start: the host's part. It loads the menu scene, then plays frames of 1/60 s from typed input on standard
// input, printing what Debug.Log prints and one status line after each line.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Scenes.Start("Menu");
		string t_Line;
		while ((t_Line = Console.ReadLine()) != null)
		{
			if (Play(t_Line))
			{
				Console.WriteLine(Status());
			}
		}
	}

	// "<frames> [Button ...] [Axis=value ...] [mic=amplitude]", "#" starting a comment; false for a line with no frames
	public static bool Play(string i_Line)
	{
		string[] t_Words = i_Line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (t_Words.Length == 0)
		{
			return false;
		}
		List<string> t_Buttons = new List<string>();
		Dictionary<string, float> t_Axes = new Dictionary<string, float>();
		for (int i = 1; i < t_Words.Length; i++)
		{
			string[] t_Pair = t_Words[i].Split('=');
			if (t_Pair.Length == 1)
			{
				t_Buttons.Add(t_Words[i]);
			}
			else if (t_Pair[0] == "mic")
			{
				Microphone.Amplitude = float.Parse(t_Pair[1], CultureInfo.InvariantCulture);
			}
			else
			{
				t_Axes[t_Pair[0]] = float.Parse(t_Pair[1], CultureInfo.InvariantCulture);
			}
		}
		for (int t_Frame = int.Parse(t_Words[0]); t_Frame > 0; t_Frame--)
		{
			Host.Frame(1f / 60f, t_Buttons, t_Axes);
		}
		return true;
	}

	// the scene, the texts shown, each player's position and life, the game-over screen shown
	public static string Status()
	{
		string t_Status = "[" + Application.loadedLevelName + "]";
		foreach (Text t_Text in UnityEngine.Object.FindObjectsOfType<Text>())
		{
			t_Status += " \"" + t_Text.text + "\"";
		}
		foreach (string t_Name in new string[] { "Player1", "Player2" })
		{
			GameObject t_Player = GameObject.Find(t_Name);
			t_Status += " | " + t_Name + (t_Player == null ? " -" : string.Format(" ({0:0.00}, {1:0.00})", t_Player.transform.position.x, t_Player.transform.position.y));
			Lifebar t_Lifebar = t_Player == null ? null : t_Player.GetComponent<Lifebar>();
			if (t_Lifebar != null)
			{
				t_Status += string.Format(" life {0:0.00}", t_Lifebar.Life);
			}
		}
		foreach (string t_Screen in new string[] { "GameOver1", "GameOver2" })
		{
			if (GameObject.Find(t_Screen) != null)
			{
				t_Status += " | " + t_Screen + " shown";
			}
		}
		return t_Status;
	}
}
