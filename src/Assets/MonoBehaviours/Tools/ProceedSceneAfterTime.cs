/*
 * Loads the named scene once time seconds have built up. With an empty scene name it never loads.
 */
using UnityEngine;

public class ProceedSceneAfterTime : MonoBehaviour
{
	public string scene = string.Empty;
	public float time = 2.0f;
	private float _ElapsedTime;
	
	void Update ()
	{
		_ElapsedTime += Time.deltaTime;
		if (_ElapsedTime >= time && scene != string.Empty) {
			Application.LoadLevel(scene);
		}
	}
}
