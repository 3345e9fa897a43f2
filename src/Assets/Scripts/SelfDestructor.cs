using UnityEngine;

public class SelfDestructor : MonoBehaviour {
	private ParticleSystem ps;
	
	// Use this for initialization
	void Start () {
		ps = (ParticleSystem)GetComponent(typeof(ParticleSystem));
	}
	
	// Update is called once per frame
	void Update () {
		// The object is removed once its particles finish; without a particle system it stays.
		if (ps != null)
		{
			if (ps.IsAlive() == false)
			{
				Destroy(gameObject);
			}
		}
	}
}
