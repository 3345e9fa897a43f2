/*
 * Shows a list of text objects one at a time. An entry with a positive duration hides itself after
 * that many seconds. An entry without one waits for any of its own buttons. Either way the next
 * entry is then activated. Once the index passes the last entry, the named scene is loaded if it
 * is not empty.
 */
using System;
using UnityEngine;

[Serializable]
public class TextEntry
{
	public GameObject text;
	public float duration;
	public string[] buttons;
}

public class TextController : MonoBehaviour
{
	public TextEntry[] entries;

	public string scene = string.Empty;
	
	private int _Index;
	private float _ElapsedTime;
	
	void Start()
	{
		_Index = 0;
		_ElapsedTime = 0;
		// The first entry is shown here because Update only activates entries that come after the
		// current one.
		if (entries.Length > 0) {
			entries[0].text.SetActive(true);
		}
	}
	
	void Update ()
	{
		_ElapsedTime += Time.deltaTime;
		if (_Index < entries.Length) {
			if (entries[_Index].duration > 0) {
				if (_ElapsedTime >= entries[_Index].duration) {
					entries[_Index].text.SetActive(false);
					_Index++;
					if (_Index < entries.Length) {
						entries[_Index].text.SetActive(true);
					}
					// The timer restarts so that each entry's duration counts from when it was
					// shown.
					_ElapsedTime = 0;
				}
			} else {
				foreach (string button in entries[_Index].buttons) {
					if (Input.GetButtonDown(button)) {
						entries[_Index].text.SetActive(false);
						_Index++;
						if (_Index < entries.Length) {
							entries[_Index].text.SetActive(true);
						}
						_ElapsedTime = 0;
						break;
					}
				}
			}
		} else if (scene != string.Empty) {
			Application.LoadLevel(scene);
		}
	}
}
