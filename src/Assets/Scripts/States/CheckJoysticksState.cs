/*
 * Shows which of four players are holding jump. On entry it swaps the BackMonoscromo background
 * for BackCheck and hides the text balloon and both players. It then shows CheckJoysticks with
 * four controller icons. Any player's Start button leads to FourthDialogState. On exit the players
 * are shown again and the icon panel is hidden.
 */
using UnityEngine;

public class CheckJoysticksState : State
{
	bool controller1Visible, controller2Visible, controller3Visible, controller4Visible;
	/// <summary>
	/// These icon objects are assigned once in OnEnter. Until then they are null, and Update skips
	/// null ones.
	/// </summary>
	GameObject controller1, controller2, controller3, controller4;
	Transform backgrounds;
	/// <summary>
	/// The players are kept from OnEnter so that OnExit can reactivate the same objects.
	/// GameObject.Find only returns active objects, so looking them up again after hiding them
	/// would find nothing.
	/// </summary>
	GameObject player1, player2;
	
	public CheckJoysticksState(string i_Id) : base(i_Id){}
	
	public override void OnEnter()
	{
		backgrounds = GameObject.Find ("Backgrounds").transform;
		if (backgrounds != null) {
			Transform backMonoscromo = backgrounds.FindChild("BackMonoscromo");
			if(backMonoscromo != null) {
				backMonoscromo.gameObject.SetActive(false);
			}
			Transform backCheck = backgrounds.FindChild("BackCheck");
			if(backCheck != null) {
				backCheck.gameObject.SetActive(true);
			}
		}

		player1 = GameObject.Find("Player1");
		player2 = GameObject.Find("Player2");

		Transform t_CanvasTransform = GameObject.Find ("Canvas").transform;
		if (t_CanvasTransform != null) {
			Transform t_TextBalloonTransform = t_CanvasTransform.FindChild("TextBalloon");
			if(t_TextBalloonTransform != null) {
				t_TextBalloonTransform.gameObject.SetActive(false);
			}
		}

		Transform checkJoysticks = GameObject.Find ("CheckJoysticks").transform;
		if (checkJoysticks != null){
			checkJoysticks.gameObject.SetActive(true);
			controller1 = checkJoysticks.FindChild("Controller1").gameObject;
			controller2 = checkJoysticks.FindChild("Controller2").gameObject;
			controller3 = checkJoysticks.FindChild("Controller3").gameObject;
			controller4 = checkJoysticks.FindChild("Controller4").gameObject;
		}

		// The players are hidden only after the lookups above, for the same reason: Find misses
		// inactive objects.
		if (player1 != null) {
			player1.SetActive(false);
		}
		if (player2 != null) {
			player2.SetActive(false);
		}
	}
	
	public override void OnExit()
	{
		Transform t_CanvasTransform = GameObject.Find ("Canvas").transform;
		if (t_CanvasTransform != null) {
			// The panel is reached as a child of Canvas because Transform.FindChild also finds
			// inactive children.
			Transform cj = t_CanvasTransform.FindChild("CheckJoysticks");
			if(cj != null) {
				cj.gameObject.SetActive(false);
			}
		}

		if (player1 != null) {
			player1.SetActive(true);
		}
		if (player2 != null) {
			player2.SetActive(true);
		}
	}
	
	public override void Update(float i_DeltaTime)
	{
		// GetButton is true on every frame the button is held, so each icon turns off again when
		// the button is released.
		controller1Visible = Input.GetButton("P1_Jump") ? true : false; 
		controller2Visible = Input.GetButton("P2_Jump") ? true : false; 
		controller3Visible = Input.GetButton("P3_Jump") ? true : false; 
		controller4Visible = Input.GetButton("P4_Jump") ? true : false; 

		if (controller1 != null) {
			controller1.SetActive(controller1Visible);
		}
		if (controller2 != null) {
			controller2.SetActive(controller2Visible);
		}
		if (controller3 != null) {
			controller3.SetActive(controller3Visible);
		}
		if (controller4 != null) {
			controller4.SetActive(controller4Visible);
		}
	}
	
	public override string DoTransitions ()
	{
		// GetButtonDown is true only on the frame of the press, so holding Start does not
		// retrigger it.
		if (Input.GetButtonDown("P1_Start") || Input.GetButtonDown("P2_Start") || Input.GetButtonDown("P3_Start") || Input.GetButtonDown("P4_Start")) {
			return "FourthDialogState";
		}

		return "#NO";
	}
}
