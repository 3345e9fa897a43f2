using UnityEngine;
using System;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour 
{
	private static T _Instance;
	
	private static bool _bApplicationIsQuitting = false;
	
	public static T Instance
    {
        get
        {	
			// Once the live instance is destroyed, Instance returns null instead of creating a new
			// object during shutdown, so callers must handle null.
			if (_bApplicationIsQuitting)
			{
				return null;
			}
			
			if (_Instance == null)
			{
				//try to find
				Type t = typeof(T);
			
				_Instance = (T)FindObjectOfType(t);
				
				// With none in the scene, one is created on a new persistent object named after
				// the type.
				if (_Instance == null)
				{
					//It doesn't exist. Try to instantiate a new one
					GameObject newGO = new GameObject();
					_Instance = newGO.AddComponent<T>();
					newGO.name = t.ToString();
					
					//make this persistent between scenes
					DontDestroyOnLoad(newGO);
		        }
			}
         	
			return _Instance;			
       }
    }

	public void Awake()
    {
        if (_Instance == null)
        {
            _Instance = this as T;
			
			//make this persistent between scenes
			DontDestroyOnLoad(this);
        }
		else if(this != _Instance)
		{
			//delete additional ones
			Destroy(gameObject);
		}
    }
	
	//to avoid instantiating the prefab on quit
	public void OnDestroy()
    {
		// Only the live instance sets the flag; destroyed duplicates leave it alone. It is static
		// per type and never cleared.
		if (this == _Instance)
		{
			_bApplicationIsQuitting = true;
		}
    }
}
