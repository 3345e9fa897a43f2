/*
 * Shows two random percentages in two Text fields and rerolls them every frame for GenerationTime
 * seconds. After that it waits for any listed button to load the scene. If either Text is unset,
 * only the timer advances.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatController : MonoBehaviour
{
	public string[] buttons;
	public float GenerationTime = 2.0f;
	public string scene = string.Empty;
	
	public Text T1Text;
	public Text T2Text;
	
	private int t1P, t2P;
	
	private float _ElapsedTime;
	
	void Update ()
	{
		_ElapsedTime += Time.deltaTime;
		if (T1Text == null || T2Text == null) {
			return;
		}
		if (_ElapsedTime < GenerationTime) {
			GenerateStat();
			T1Text.text = t1P + "%";
			T2Text.text = t2P + "%";
		} else {
			foreach (string button in buttons) {
				if (Input.GetButtonDown(button) && scene != string.Empty) {
					Application.LoadLevel(scene);
					break;
				}
			}
		}
	}
	
	void GenerateStat() {
		// Random.Range with int arguments excludes the maximum, so each value is 0 to 99.
		t1P = Random.Range (0, 100);
		t2P = Random.Range (0, 100);
	}
}
