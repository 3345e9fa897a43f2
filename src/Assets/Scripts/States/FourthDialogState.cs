/*
 * Shows the TextBalloon again, writes the countdown instruction into its Text, and asks for
 * CountdownState after three seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class FourthDialogState : State
{
	Text _Text;
	float _ElapsedTime;
	string sentence = "Press 'A' button at the end of the countdown.";
	float _Time = 3.0f;
	
	public FourthDialogState(string i_Id) : base(i_Id){}
	
	public override void OnEnter()
	{
		Transform t_CanvasTransform = GameObject.Find ("Canvas").transform;
		if (t_CanvasTransform != null) {
			Transform t_TextBalloonTransform = t_CanvasTransform.FindChild("TextBalloon");
			if(t_TextBalloonTransform != null) {
				// The balloon has to be activated here because CheckJoysticksState, which leads to
				// this state, left it inactive.
				t_TextBalloonTransform.gameObject.SetActive(true);
				Transform t_TextTransform = t_TextBalloonTransform.FindChild("Text");
				if(t_TextTransform != null){
					_Text = t_TextTransform.GetComponent(typeof(Text)) as Text;
					if(_Text != null){
						_Text.text = sentence;
					}
				}
			}
		}
	}
	
	public override void OnExit()
	{}
	
	public override void Update(float i_DeltaTime)
	{
		_ElapsedTime += i_DeltaTime;
	}
	
	public override string DoTransitions ()
	{
		// The FSM calls Update before this check, so the switch comes in the first frame where the
		// total reaches 3.
		if (_ElapsedTime >= _Time) {
			return "CountdownState";
		}
		return "#NO";
	}
}
