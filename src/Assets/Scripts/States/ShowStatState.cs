/*
 * Shows the Canvas Stat panel with two random percentages. For three seconds it rerolls and
 * rewrites them every frame, then keeps the last pair. After that, any player's Start loads
 * MainScene directly. It never returns a state id, so the FSM stays in this state until the scene
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowStatState : State
{
	int t1P, t2P;
	float _ElapsedTime;
	float _Time = 3.0f;
	
	public ShowStatState(string i_Id) : base(i_Id){}
	
	public override void OnEnter()
	{
		Transform t_CanvasTransform = GameObject.Find ("Canvas").transform;
		if (t_CanvasTransform != null) {
			Transform StatTransform = t_CanvasTransform.FindChild("Stat");
			if(StatTransform != null) {
				// One pair is written before the panel is activated, so the panel never first
				// appears with stale numbers.
				GenerateStat();
				Text t1Text = StatTransform.FindChild("T1Percentage").gameObject.GetComponent(typeof(Text)) as Text;
				Text t2Text = StatTransform.FindChild("T2Percentage").gameObject.GetComponent(typeof(Text)) as Text;
				if (t1Text != null) {
					t1Text.text = t1P + "%";
				}
				if (t2Text != null) {
					t2Text.text = t2P + "%";
				}
				StatTransform.gameObject.SetActive(true);
			}
		}
	}
	
	public override void OnExit()
	{}
	
	public override void Update(float i_DeltaTime)
	{
		_ElapsedTime += i_DeltaTime;
		// Once three seconds have passed the numbers stop changing, leaving the last rolled pair
		// on screen.
		if (_ElapsedTime < _Time) {
			GenerateStat ();
			WriteStat ();
		}
	}
	
	public override string DoTransitions ()
	{
		if (_ElapsedTime >= _Time) {
			if (Input.GetButtonDown("P1_Start") || Input.GetButtonDown("P2_Start") || Input.GetButtonDown("P3_Start") || Input.GetButtonDown("P4_Start")) {
				// The scene is loaded here instead of an id being returned, so the FSM never runs
				// this state's OnExit.
				Application.LoadLevel("MainScene");
			}
		}
		return "#NO";
	}

	void GenerateStat() {
		// Int Range excludes 100, so each value is 0 to 99.
		t1P = Random.Range (0, 100);
		t2P = Random.Range (0, 100);
	}
	
	void WriteStat() {
		// The Text components are looked up again on every call instead of being kept from
		// OnEnter.
		Transform t_CanvasTransform = GameObject.Find ("Canvas").transform;
		if (t_CanvasTransform != null) {
			Transform StatTransform = t_CanvasTransform.FindChild("Stat");
			if(StatTransform != null) {
				Text t1Text = StatTransform.FindChild("T1Percentage").gameObject.GetComponent(typeof(Text)) as Text;
				Text t2Text = StatTransform.FindChild("T2Percentage").gameObject.GetComponent(typeof(Text)) as Text;
				if (t1Text != null) {
					t1Text.text = t1P + "%";
				}
				if (t2Text != null) {
					t2Text.text = t2P + "%";
				}
			}
		}
	}
}
