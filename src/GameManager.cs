/*
 * Runs the match as a singleton: StartMatch finds the two players by name, Stop freezes all
 * physics, player control and bullets, and Resume undoes the freeze. EndMatch, called whenever a
 * Lifebar reaches zero, freezes the game for good and shows the winner's screen two seconds later.
 * Once that screen is shown, any player's Start button reloads the scene. MegaShoot also calls
 * Stop and Resume to pause play around a beam charge.
 */
using UnityEngine;

public class GameManager : Singleton<GameManager> {

	private GameObject _Team1;
  	private GameObject _Team2;
  	private bool _bGameOver;
    private bool _bCanRestart;

    public bool GameOver {get{ return _bGameOver;}}

  	// Use this for initialization
  	public void Start () {
    }

  	// Update is called once per frame
  	public void Update () {
    	// Restart is allowed only after a winner screen has actually been shown, not the moment a
    	// match ends.
    	if(_bCanRestart){
        if(Input.GetButtonDown("P1_Start")
           || Input.GetButtonDown("P2_Start")
           || Input.GetButtonDown("P3_Start")
           || Input.GetButtonDown("P4_Start")){
          Application.LoadLevel("MainScene");
          // The match flags are reset here so the reloaded game does not start out already over.
          StartMatch();
          }  
    }
      
  }

  	public void Resume() {
    	// Once a match is over, a Resume call such as the one at the end of a beam cannot unfreeze
    	// the game.
    	if(_bGameOver)
      		return;

      	// This makes every 2D body in the scene non-kinematic, not just the players, including any
      	// that were kinematic before Stop.
      	Rigidbody2D[] array = FindObjectsOfType<Rigidbody2D>();
      	foreach (Rigidbody2D rb in array) {
      		rb.isKinematic = false;
      	}

    	if (_Team1 != null) {
    		Transform animatorObj = _Team1.transform.FindChild("Volphante");
        	if (animatorObj != null) {
          		Animator anim = (Animator) animatorObj.gameObject.GetComponent(typeof(Animator));
          		if(anim != null){
            		anim.enabled = true;
          		}
        	}
        	
			MovementController playerController = (MovementController)_Team1.GetComponent(typeof(MovementController));
  			if (playerController != null) {
    			playerController.enabled = true;
  			}
      
    	}

    	if (_Team2 != null) {
      		Transform animatorObj = _Team2.transform.FindChild("Volphante");
      		if (animatorObj != null) {
          		Animator anim = (Animator) animatorObj.gameObject.GetComponent(typeof(Animator));
          		if(anim != null){
            		anim.enabled = true;
          		}
        	}
      
        	MovementController playerController = (MovementController)_Team2.GetComponent(typeof(MovementController));
  			if (playerController != null) {
    			playerController.enabled = true;
  			}
    	}
  	}

  	public void Stop() {

  		// Zeroing velocity before switching to kinematic stops each body where it is.
  		Rigidbody2D[] array = FindObjectsOfType<Rigidbody2D>();
      	foreach (Rigidbody2D rb in array) {
      		rb.velocity = new Vector2(0.0f, 0.0f);
      		rb.isKinematic = true;
      	}

    	if (_Team1 != null) {

        	Transform animatorObj = _Team1.transform.FindChild("Volphante");
        	if (animatorObj != null) {
          		Animator anim = (Animator) animatorObj.gameObject.GetComponent(typeof(Animator));
          		if(anim != null){
          			MegaShoot megashoot = (MegaShoot) _Team1.GetComponent(typeof(MegaShoot));
          			// A team without a MegaShoot component keeps its Animator's current state.
          			if(megashoot){
          				// The Animator is left running only when both charging and shooting flags
          				// are set; otherwise it is frozen, except that a dead character's Animator
          				// stays enabled so the death animation can play.
          				if(!megashoot.bPreparingShoot || !megashoot.bShooting){

		            		Lifebar bar = (Lifebar)_Team1.GetComponent(typeof(Lifebar));
		        			if (bar != null) {

		          				if(!bar.IsDead){
		            				anim.enabled = false;
		          				}
		          				else{
		            				anim.enabled = true;
		          				}


		        			}
		        			else{
		          				anim.enabled = false;
		        			}
		        		}

		        	}
          		}
        	}
      
        	MovementController playerController = (MovementController)_Team1.GetComponent(typeof(MovementController));
  			if (playerController != null) {
    			playerController.enabled = false;
  			}

   		}

    	if (_Team2 != null) {
      		Transform animatorObj = _Team2.transform.FindChild("Volphante");
      		if (animatorObj != null) {
          		Animator anim = (Animator) animatorObj.gameObject.GetComponent(typeof(Animator));
          		if(anim != null){
          			MegaShoot megashoot = (MegaShoot) _Team2.GetComponent(typeof(MegaShoot));
          			if(megashoot){
          				if(!megashoot.bPreparingShoot || !megashoot.bShooting){

		            		Lifebar bar = (Lifebar)_Team2.GetComponent(typeof(Lifebar));
		        			if (bar != null) {

		          				if(!bar.IsDead){
		            				anim.enabled = false;
		          				}
		          				else{
		            				anim.enabled = true;
		          				}


		        			}
		        			else{
		          				anim.enabled = false;
		        			}
		        		}

		        	}
          		}
        	}
      
        	MovementController playerController = (MovementController)_Team2.GetComponent(typeof(MovementController));
  			if (playerController != null) {
    			playerController.enabled = false;
  			}
    	}

    	// Only the first object named Bullets is destroyed, together with all of its children.
    	GameObject bulletsObject = GameObject.Find("Bullets");
    	if(bulletsObject != null){
    		Destroy(bulletsObject.gameObject);
    	}
	}

	public void StartMatch(){
		Debug.Log("GAME MANAGER INITIALIZATION...");
		_Team1 = GameObject.Find("Player1");
		_Team2 = GameObject.Find("Player2");
		// A missing player is logged but not fatal; the methods below skip any null team.
		if (_Team1 == null) {
      		Debug.LogError("MISSING PLAYER1");
    	}
    	if (_Team2 == null) {
      		Debug.LogError("MISSING PLAYER2");
    	}
    	_bGameOver = false;
    	_bCanRestart = false;
    	Debug.Log("GAME MANAGER INITIALIZED.");
	}

	public void EndMatch(){
		// Both players and both Lifebars are required to decide the winner.
		if(_Team1 != null && _Team2 != null){
			Lifebar bar1 = (Lifebar)_Team1.GetComponent(typeof(Lifebar));
			Lifebar bar2 = (Lifebar)_Team2.GetComponent(typeof(Lifebar));

			if(bar1 != null && bar2 != null){
				// Player 1 is checked first, so if both lives are zero, Team 2 wins.
				if(bar1.Life <= 0.0f){
					_bGameOver = true;
					Stop();
					// The two-second delay lets the frozen final scene stay on screen before the
					// winner screen appears.
					Invoke("Team2Wins", 2);
				}
				else if(bar2.Life <= 0.0f){
					_bGameOver = true;
					Stop();
					Invoke("Team1Wins", 2);					
				} 
			}
		}
	}

	void Team1Wins(){
		GameObject screensObject = GameObject.Find("Screens");
		if(screensObject != null){
			Transform screen = screensObject.transform.Find("GameOver1");
			if(screen != null){
				screen.gameObject.SetActive(true);
        // Restart is enabled only if the winner screen was found.
        _bCanRestart = true;
			}
		}
	}

	void Team2Wins(){
		GameObject screensObject = GameObject.Find("Screens");
		if(screensObject != null){
			Transform screen = screensObject.transform.Find("GameOver2");
			if(screen != null){
				screen.gameObject.SetActive(true);
        _bCanRestart = true;
			}
		}
	}
}
