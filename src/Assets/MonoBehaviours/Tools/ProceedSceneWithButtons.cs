/*
 * Loads the named scene on the first frame that any listed input button is pressed. An empty scene
 * name turns it off.
 */
using UnityEngine;

public class ProceedSceneWithButtons : MonoBehaviour
{
	public string[] buttons;
	public string scene = string.Empty;
	
	void Update ()
	{
		foreach (string button in buttons) {
			if (Input.GetButtonDown(button) && scene != string.Empty) {
				Application.LoadLevel(scene);
				break;
			}
		}
	}
}
