/*
 * Plays the Menu scene's tutorial from start to match with typed lines, checking shown texts
 * through Program.Status, and tests FSM with a Step state that counts its entries and exits.
 * Timings are in frames of 1/60 s.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Frames
{
	[Fact]
	public void TheTutorialLeadsThroughItsDialogsAndChecksIntoTheMatch()
	{
		Scenes.Start("Menu");
		Play("60");
		Assert.Contains("\"Hi! I am a Volphant.\"", Program.Status());
		Play("120", "360");
		Assert.Contains("\"We' ll run a simple synchro test to prove your connection.\"", Program.Status());

		// Jump held on pads 1 and 3 shows only those controllers on the check screen.
		Play("240", "1 P1_Jump P3_Jump");
		Assert.Null(Find("TextBalloon"));
		Assert.Null(Find("Player1"));
		Assert.Null(Find("BackMonoscromo"));
		Assert.NotNull(Find("BackCheck"));
		Assert.NotNull(Find("Controller1"));
		Assert.Null(Find("Controller2"));
		Assert.NotNull(Find("Controller3"));

		Play("1 P2_Start");
		Assert.Contains("\"Press 'A' button at the end of the countdown.\"", Program.Status());
		Assert.NotNull(Find("Player1"));
		Assert.Null(Find("CheckJoysticks"));
		Play("175", "30");
		Assert.Contains("\"3\"", Program.Status());
		Play("60", "60");
		Assert.Contains("\"1\"", Program.Status());
		Play("60 P1_Jump P2_Jump P3_Jump P4_Jump");
		Assert.NotNull(Find("AButton"));
		Assert.Null(Find("Text"));

		// With three of four jumps held nothing happens; all four together bring up Brains(Clone).
		Play("1 P1_Jump P2_Jump P3_Jump");
		Assert.Null(Find("Brains(Clone)"));
		Play("1 P1_Jump P2_Jump P3_Jump P4_Jump");
		Assert.NotNull(Find("Brains(Clone)"));
		Assert.Null(Find("Player1"));
		Assert.Null(Find("TextBalloon"));

		Play("300");
		Assert.Null(Find("Brains(Clone)"));
		Assert.Matches("\\[Menu\\] \"\\d+%\" \"\\d+%\"", Program.Status());
		// A Start press right away leaves the scene at Menu; after 180 frames it loads MainScene.
		Play("1 P1_Start");
		Assert.Equal("Menu", Application.loadedLevelName);
		Play("180", "1 P1_Start");
		Assert.Equal("MainScene", Application.loadedLevelName);
		Assert.NotNull(Find("MatchManager"));
	}

	class Step : State
	{
		/// <summary>
		/// Whatever DoTransitions returns; "#NO" is tried below, along with the state's own id and
		/// an unknown name.
		/// </summary>
		public string Next = "#NO";
		public int Entered;
		public int Exited;

		public Step(string i_Id) : base(i_Id) {}
		public override void OnEnter() { Entered++; }
		public override void Update(float i_DeltaTime) {}
		public override void OnExit() { Exited++; }
		public override string DoTransitions() { return Next; }
	}

	[Fact]
	public void TheStateMachineMovesOnlyToAnotherKnownState()
	{
		FSM t_Fsm = new FSM();
		Step t_A = new Step("A");
		Step t_B = new Step("B");
		t_Fsm.AddState(t_A);
		t_Fsm.AddState(t_B);
		// Updating before any SetState is expected to pass without a current state.
		t_Fsm.Update(0.1f);
		t_Fsm.SetState("A");

		// Each of these keeps A current without entering or exiting it again.
		foreach (string t_Next in new string[] { "#NO", "A", "Unknown" })
		{
			t_A.Next = t_Next;
			t_Fsm.Update(0.1f);
			Assert.Same(t_A, t_Fsm.CurrentState);
		}
		Assert.Equal(1, t_A.Entered);
		Assert.Equal(0, t_A.Exited);

		t_A.Next = "B";
		t_Fsm.Update(0.1f);
		Assert.Same(t_B, t_Fsm.CurrentState);
		Assert.Equal(1, t_A.Exited);
		Assert.Equal(1, t_B.Entered);
	}
}
