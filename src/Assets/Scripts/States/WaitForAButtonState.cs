/*
 * Hides the balloon's Text and shows its AButton prompt. It then waits until all four players hold
 * jump and moves to BrainSynchingState in the frame the last of them presses. Update does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaitForAButtonState : State
{

	public WaitForAButtonState(string i_Id) : base(i_Id){}
	
	public override void OnEnter()
	{
		Transform t_CanvasTransform = GameObject.Find ("Canvas").transform;
		if (t_CanvasTransform != null) {
			Transform t_TextBalloonTransform = t_CanvasTransform.FindChild("TextBalloon");
			if(t_TextBalloonTransform != null) {
				Transform t_TextTransform = t_TextBalloonTransform.FindChild("Text");
				Transform t_AButtonTransform = t_TextBalloonTransform.FindChild("AButton");
				if(t_TextTransform != null){
					t_TextTransform.gameObject.SetActive(false);
				}
				if(t_AButtonTransform != null){
					t_AButtonTransform.gameObject.SetActive(true);
				}
			}
		}
	}
	
	public override void OnExit()
	{}
	
	public override void Update(float i_DeltaTime)
	{
	}
	
	public override string DoTransitions ()
	{
		// Each clause needs one player's press to start this frame while the other three are held.
		// GetButton is also true on the frame of a press, so four players pressing together also
		// pass. Holding all four without a new press never triggers.
		if ((Input.GetButtonDown("P1_Jump") && Input.GetButton("P2_Jump") && Input.GetButton("P3_Jump") && Input.GetButton("P4_Jump")) ||
		    (Input.GetButton("P1_Jump") && Input.GetButtonDown("P2_Jump") && Input.GetButton("P3_Jump") && Input.GetButton("P4_Jump")) ||
		    (Input.GetButton("P1_Jump") && Input.GetButton("P2_Jump") && Input.GetButtonDown("P3_Jump") && Input.GetButton("P4_Jump")) ||
		    (Input.GetButton("P1_Jump") && Input.GetButton("P2_Jump") && Input.GetButton("P3_Jump") && Input.GetButtonDown("P4_Jump"))) {
			return "BrainSynchingState";
		}

		return "#NO";
	}
}
