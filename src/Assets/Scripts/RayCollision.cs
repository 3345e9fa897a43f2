/*
 * Damages each Player-tagged object staying in this trigger by sending AddDamage with a per-second
 * rate, set between the two bounds by intensity and scaled by frame time.
 */
using UnityEngine;

public class RayCollision : MonoBehaviour 
{
	private float _Intensity;
	
	public float MinDamagePerSecond;
	public float MaxDamagePerSecond;
	
	public void SetIntensity(float i_Intensity)
	{
		_Intensity = Mathf.Max(i_Intensity, 0.0f);
	}

	void OnTriggerStay2D(Collider2D collider)
	{
		if (collider.gameObject.CompareTag("Player"))
		{
			float currentDamage = Mathf.Lerp(MinDamagePerSecond, MaxDamagePerSecond, _Intensity);

			collider.gameObject.SendMessage("AddDamage", currentDamage * Time.deltaTime);
		}
	}
}
