/*
 * Spawns at most one power-up at a time, at a random PowerUpSpawn-tagged point, after a random
 * delay between MinTimeInterval and MaxTimeInterval. The countdown runs only while no instance
 * exists and neither player's MegaShoot reports bCanShoot. A destroyed pickup compares equal to
 * null, which restarts the countdown.
 */
using UnityEngine;
using System;

public class PowerUpController : MonoBehaviour 
{
	public GameObject PowerUp;
	
	public float MinTimeInterval = 10.0f;
	public float MaxTimeInterval = 40.0f;
	private float _TimeToWait = float.MaxValue;
	
	private MegaShoot _Player1Special;
	private MegaShoot _Player2Special;
	
	private GameObject[] _PowerUpSpawners;
	private GameObject _PowerUpInstance;
	
	void Start()
	{
		_PowerUpSpawners = GameObject.FindGameObjectsWithTag("PowerUpSpawn");
		
		GameObject Player1 = GameObject.Find("Player1");

		if (Player1 != null)
		{
			_Player1Special = (MegaShoot)Player1.GetComponent(typeof(MegaShoot));
		}

		GameObject Player2 = GameObject.Find("Player2");
		
		if (Player2 != null)
		{
			_Player2Special = (MegaShoot)Player2.GetComponent(typeof(MegaShoot));
		}

		// A random fraction of 0.5 with the defaults gives Lerp(10, 40, 0.5) = 25 seconds.
		_TimeToWait = Mathf.Lerp(MinTimeInterval, MaxTimeInterval, UnityEngine.Random.Range(0.0f, 1.0f));
		
		Debug.Log("[" + gameObject.name + "] Next PowerUp in : " + _TimeToWait + " seconds.");
	}
	
	void Update()
	{
		//don't spawn if players are shooting
		if (_Player1Special != null && _Player1Special.bCanShoot)
		{
			return;
		}

		if (_Player2Special != null && _Player2Special.bCanShoot)
		{
			return;
		}
		
		if (_PowerUpSpawners.Length == 0)
		{
			return;
		}

		if (_PowerUpInstance == null)
		{
			_TimeToWait -= Time.deltaTime;
			
			if (_TimeToWait < 0.0f)
			{
				// The integer overload excludes its maximum, so the index stays inside the array.
				int spawnIndex = UnityEngine.Random.Range(0, _PowerUpSpawners.Length);
				
				GameObject Spawn = _PowerUpSpawners[spawnIndex];
				
				if (Spawn != null)
				{
					if (Singleton<GameManager>.Instance.GameOver == false)
					{
						//spawn
						_PowerUpInstance = (GameObject)Instantiate(PowerUp, Spawn.transform.position, Spawn.transform.rotation);
					}
				}
				
				// A new delay is drawn even when nothing spawned because the game was over or the
				// spawn point was gone.
				_TimeToWait = Mathf.Lerp(MinTimeInterval, MaxTimeInterval, UnityEngine.Random.Range(0.0f, 1.0f));
				
				Debug.Log("[" + gameObject.name + "] Next PowerUp in : " + _TimeToWait + " seconds.");
			}
		}
	}
}
