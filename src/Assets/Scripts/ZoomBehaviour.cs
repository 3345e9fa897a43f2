/*
 * Moves and zooms an orthographic camera toward a player who is preparing a mega shot, and
 * otherwise puts it back to its starting position and size. Each Update reads bPreparingShoot from
 * both players' MegaShoot components and picks a target. The camera then eases toward that target
 * while the orthographic size follows that player's Intensity. _Target remembers last frame's
 * choice, so the easing timer restarts when the target changes.
 */
using UnityEngine;

public class ZoomBehaviour : MonoBehaviour {
	public GameObject Player1 = null;
	public GameObject Player2 = null;
	
	private Transform _Target = null;
	private float _ElapsedTime = 0.0f;
	public float TimeToReach = 2.0f;
	
	private Vector3 _DefaultPosition;
	
	private float _DefaultSize;
	public float MinSize = 5.5f;

	// Use this for initialization
	void Start () {
		if (Player1 == null)
		{
			Player1 = GameObject.Find("Player1");
		}

		if (Player2 == null)
		{
			Player2 = GameObject.Find("Player2");
		}

		if (this.gameObject.camera != null)
		{
			_DefaultPosition = transform.position;
			_DefaultSize = gameObject.camera.orthographicSize;
		}
	}
	
	// Update is called once per frame
	void Update () {
		//check if a player is preparing a shoot
		bool bPlayer1Shoot = false;
		bool bPlayer2Shoot = false;
		
		if (Player1 != null)
		{
			MegaShoot playerShoot = (MegaShoot)Player1.GetComponent(typeof(MegaShoot));

			if (playerShoot != null)
			{
				bPlayer1Shoot = playerShoot.bPreparingShoot;
			}
		}

		if (Player2 != null)
		{
			MegaShoot playerShoot = (MegaShoot)Player2.GetComponent(typeof(MegaShoot));
			
			if (playerShoot != null)
			{
				bPlayer2Shoot = playerShoot.bPreparingShoot;
			}
		}
		
		//check who has precedence
		Transform TargetTransform = null;

		// Player1 takes precedence when both are preparing a shot.
		if (bPlayer1Shoot)
		{
			if (Player1 != null)
			{
				TargetTransform = Player1.transform;
			}
		}
		else if (bPlayer2Shoot)
		{
			if (Player2 != null)
			{
				TargetTransform = Player2.transform;
			}
		}
		
		//handle stuff
		if (TargetTransform != null)
		{
			if (TargetTransform != _Target)
			{
				//target has changed
				_ElapsedTime = 0.0f;
			}
			
			_ElapsedTime += Time.deltaTime;
			
			//lerp
			float elapsedPerc = _ElapsedTime / TimeToReach;
			
			// Lerp starts from the current position each frame, so the camera closes in
			// progressively, and it sits on the player once _ElapsedTime reaches TimeToReach; with
			// TimeToReach 2, after 0.5 s each frame covers a quarter of the remaining distance.
			Vector3 targetPosition = Vector3.Lerp(transform.position, TargetTransform.position, elapsedPerc);
			// Keeps the camera's own depth rather than the player's.
			targetPosition.z = transform.position.z;
			
			float shootIntensity = 0.0f;

			//find specific player that has precedence
			MegaShoot playerShoot = (MegaShoot)TargetTransform.gameObject.GetComponent(typeof(MegaShoot));
			
			if (playerShoot != null)
			{
				shootIntensity = playerShoot.Intensity;
			}

			//lerp size
			float targetSize = Mathf.Lerp(_DefaultSize, MinSize, shootIntensity);
			gameObject.camera.orthographicSize = targetSize;
									
			//set position
			transform.position = targetPosition;
		}
		else
		{
			//reset
			_ElapsedTime = 0.0f;
			
			ResetCamera();
		}
		
		//update target
		_Target = TargetTransform;
	}
	
	private void ResetCamera()
	{
		transform.position = _DefaultPosition;
		gameObject.camera.orthographicSize = _DefaultSize;
	}
}
