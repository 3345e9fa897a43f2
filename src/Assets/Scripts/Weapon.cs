using UnityEngine;

public class Weapon : MonoBehaviour {
	private GameObject _Root = null;
	
	public GameObject BulletPrefab = null;
	public Transform WeaponTransform = null;

	void Start()
	{
		if (WeaponTransform == null)
		{
			WeaponTransform = transform.FindChild("Weapon");
		}

		_Root = GameObject.Find("Bullets");
	}

	public void Shoot()
	{
		if (BulletPrefab != null && 
		    WeaponTransform != null)
		{
			GameObject _Instance = (GameObject)Instantiate(BulletPrefab, WeaponTransform.position, WeaponTransform.rotation);
		
			if (_Root != null)
			{
				_Instance.transform.parent = _Root.transform;
			}
			
			if (gameObject.collider2D != null)
			{
				if (_Instance.collider2D != null)
				{
					Physics2D.IgnoreCollision(_Instance.collider2D, gameObject.collider2D, true);
					
    				Bullet bullet = (Bullet)_Instance.GetComponent(typeof(Bullet));
    				
    				if (bullet != null)
    				{
	    				bullet.Launch(WeaponTransform.right);
    				}
    				else
    				{
    					Destroy(_Instance);
    					Debug.LogError("[" + _Instance.name + "] Missing Bullet script.");
    				}
				}
				else
				{
					Destroy(_Instance);
					Debug.LogError("[" + _Instance.name + "] Missing Bullet script.");
				}
			}
			else
			{
				Destroy(_Instance);
				Debug.LogError("[" + gameObject.name + "] Missing collider2D.");
			}
		}
	}
}
