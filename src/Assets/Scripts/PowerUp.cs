/*
 * A pickup that, when a Player-tagged object enters its trigger, spawns the optional Explosion and
 * removes itself.
 */
using UnityEngine;
using System;

public class PowerUp : MonoBehaviour 
{
	public ParticleSystem Explosion;

	void OnTriggerEnter2D(Collider2D collider) 
	{
		if (collider.gameObject.tag.Equals("Player"))
		{
			if (Explosion != null)
			{
				Instantiate(Explosion, transform.position, transform.rotation);
			}

			Destroy(gameObject);
		}
	}
}
