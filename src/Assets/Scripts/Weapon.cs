/*
 * Fires bullets for its object: Shoot clones BulletPrefab at WeaponTransform and parents it under
 * a scene object named Bullets when one exists. It stops the bullet from hitting the shooter and
 * launches it along WeaponTransform.right through its Bullet component. An instance that cannot be
 * set up is destroyed and logged.
 */
using UnityEngine;

public class Weapon : MonoBehaviour {
	private GameObject _Root = null;
	
	public GameObject BulletPrefab = null;
	public Transform WeaponTransform = null;

	void Start()
	{
		if (WeaponTransform == null)
		{
			// Falls back to a child named Weapon when none is assigned.
			WeaponTransform = transform.FindChild("Weapon");
		}

		_Root = GameObject.Find("Bullets");
	}

	public void Shoot()
	{
		if (BulletPrefab != null && 
		    WeaponTransform != null)
		{
			GameObject instance = (GameObject)Instantiate(BulletPrefab, WeaponTransform.position, WeaponTransform.rotation);
		
			if (_Root != null)
			{
				instance.transform.parent = _Root.transform;
			}
			
			if (gameObject.collider2D != null)
			{
				if (instance.collider2D != null)
				{
					Physics2D.IgnoreCollision(instance.collider2D, gameObject.collider2D, true);
					
    				Bullet bullet = (Bullet)instance.GetComponent(typeof(Bullet));
    				
    				if (bullet != null)
    				{
	    				bullet.Launch(WeaponTransform.right);
    				}
    				else
    				{
    					Destroy(instance);
    					Debug.LogError("[" + instance.name + "] Missing Bullet script.");
    				}
				}
				else
				{
					Destroy(instance);
					Debug.LogError("[" + instance.name + "] Missing Bullet script.");
				}
			}
			else
			{
				Destroy(instance);
				Debug.LogError("[" + gameObject.name + "] Missing collider2D.");
			}
		}
	}
}
