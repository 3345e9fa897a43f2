/*
 * Counts down whole seconds in the Canvas TextBalloon Text and moves to WaitForAButtonState after
 * three seconds. OnEnter resets the timer, so entering again restarts the count.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountdownState : State
{
	float _ElapsedTime;
	Text _Text;
	float _Time = 3.0f;

	public CountdownState(string i_Id) : base(i_Id){}
	
	public override void OnEnter()
	{
		_Time = 3.0f;
		_ElapsedTime = 0.0f;
		Transform t_CanvasTransform = GameObject.Find ("Canvas").transform;
		if (t_CanvasTransform != null) {
			Transform t_TextBalloonTransform = t_CanvasTransform.FindChild("TextBalloon");
			if(t_TextBalloonTransform != null) {
				Transform t_TextTransform = t_TextBalloonTransform.FindChild("Text");
				if(t_TextTransform != null){
					_Text = t_TextTransform.GetComponent(typeof(Text)) as Text;
				}
			}
		}
	}
	
	public override void OnExit()
	{}
	
	public override void Update(float i_DeltaTime)
	{
		float t_TimeLeft = _Time - _ElapsedTime;
		// Ceil rounds up. For elapsed times from 0 up to just under 1 the text reads 3, then 2,
		// then 1. The time is added after the text is set, and the transition comes in that same
		// frame, so 0 is never shown.
		int t_SecondsLeft = (int)Mathf.Ceil (t_TimeLeft);
		SetText (t_SecondsLeft.ToString ());
		_ElapsedTime += i_DeltaTime;
	}
	
	public override string DoTransitions ()
	{
		if (_ElapsedTime >= _Time) {
			return "WaitForAButtonState";
		}
		return "#NO";
	}

	/// <summary>
	/// If the Text lookup in OnEnter failed, the countdown simply goes unseen.
	/// </summary>
	void SetText(string s){
		if (_Text != null) {
			_Text.text = s;
		}
	}
}
