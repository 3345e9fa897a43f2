/*
 * Shows the child ScudoPotere particle shield only while this object's MegaShoot reports
 * bCanShoot, by toggling emission every frame; without a MegaShoot, emission stays off.
 */
using UnityEngine;

public class ShieldController : MonoBehaviour {
	private ParticleSystem _Shield;
	private MegaShoot _MegaShoot;
	
	// Use this for initialization
	void Start () {
		Transform trans = transform.FindChild("ScudoPotere");
		
		if (trans != null)
		{
			_Shield = (ParticleSystem)trans.GetComponent(typeof(ParticleSystem));
		}
		
		_MegaShoot = (MegaShoot)GetComponent(typeof(MegaShoot));
	}
	
	// Update is called once per frame
	void Update () {
		if (_MegaShoot != null)
		{
			if (_MegaShoot.bCanShoot)
			{
				if (_Shield != null)
				{
					// Switching emission stops new particles while existing ones finish their
					// life.
					_Shield.enableEmission = true;
				}
			}
			else
			{
				if (_Shield != null)
				{
					_Shield.enableEmission = false;
				}
			}
		}
		else if (_Shield != null)
		{
			_Shield.enableEmission = false;
		}
	}
}
