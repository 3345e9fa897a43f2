/*
 * Clears the tutorial objects by destroying Player1, BackTutorial and the Canvas TextBalloon,
 * after first hiding its AButton child. Then it spawns a copy of the given prefab. After five
 * seconds it destroys that copy and asks for ShowStatState.
 */
using UnityEngine;

public class BrainSynchingState : State
{
	GameObject Brains;
	float _ElapsedTime;
	GameObject p_Brains;
	/// <summary>
	/// Update and DoTransitions both use this same threshold. The FSM calls Update first, so the
	/// copy is destroyed in the same frame that the state ends.
	/// </summary>
	float _Time = 5.0f;
	
	public BrainSynchingState(string i_Id, GameObject i_p_Brains) : base(i_Id){
		p_Brains = i_p_Brains;
	}
	
	public override void OnEnter()
	{
		GameObject player1 = GameObject.Find ("Player1");
		if (player1 != null) {
			Object.Destroy(player1);
		}

		GameObject backTutorial = GameObject.Find ("BackTutorial");
		if (backTutorial != null) {
			Object.Destroy(backTutorial);
		}

		Transform t_CanvasTransform = GameObject.Find ("Canvas").transform;
		if (t_CanvasTransform != null) {
			Transform t_TextBalloonTransform = t_CanvasTransform.FindChild("TextBalloon");
			if(t_TextBalloonTransform != null) {
				Transform t_AButtonTransform = t_TextBalloonTransform.FindChild("AButton");
				if(t_AButtonTransform != null){
					t_AButtonTransform.gameObject.SetActive(false);
				}
				Object.Destroy(t_TextBalloonTransform.gameObject);
			}
		}

		if (p_Brains != null) {
			// The copy is kept in Brains so that Update can destroy it. The prefab itself is never
			// touched.
			Brains = Object.Instantiate(p_Brains) as GameObject;
		}
	}
	
	public override void OnExit()
	{}
	
	public override void Update(float i_DeltaTime)
	{
		_ElapsedTime += i_DeltaTime;
		if (_ElapsedTime >= _Time) {
			if(Brains != null){
				Object.Destroy(Brains);
			}
		}
	}
	
	public override string DoTransitions ()
	{
		if (_ElapsedTime >= _Time) {
			return "ShowStatState";
		}
		return "#NO";
	}
}
