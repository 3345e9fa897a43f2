/*
 * Tests of the scene tools one at a time: each builds its objects by hand after Host.Reset, and
 * the empty SceneBuilder means a load only destroys the unkept objects and sets
 * Application.loadedLevelName, which is what the tests check. Frames are 1/60 s each, so "60" is
 * one second. The last two tests call Graph and FilteredFloat directly, with no frames.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scene tools are in no scene the scripts name: each test makes its objects in an empty scene.
public class ToolTests : Frames
{
	public ToolTests()
	{
		// Reset clears the objects, time, input and microphone left by an earlier test.
		Host.Reset();
		Host.SceneBuilder = t_Scene => {};
	}

	static GameObject Hidden(string i_Name)
	{
		// Inactive at first, so Find reports it only once the controller shows it.
		GameObject t_Object = new GameObject(i_Name);
		t_Object.SetActive(false);
		return t_Object;
	}

	[Fact]
	public void TextControllerShowsItsTextsInTurnByTimeOrButtonThenLoadsItsScene()
	{
		TextController t_Controller = new GameObject("Texts").AddComponent<TextController>();
		t_Controller.entries = new TextEntry[] {
			new TextEntry { text = Hidden("First"), duration = 1f },
			new TextEntry { text = Hidden("Second"), buttons = new string[] { "P1_Jump" } },
			new TextEntry { text = Hidden("Third"), buttons = new string[] { "P2_Jump", "P1_Jump" } } };
		t_Controller.scene = "Next";
		// The first entry lasts 1 s (60 frames): still shown at 55, gone after 70 more, when the
		// second appears.
		Play("55");
		Assert.NotNull(Find("First"));
		Play("10", "60");
		Assert.Null(Find("First"));
		Assert.NotNull(Find("Second"));
		Play("3 P1_Jump");
		Assert.Null(Find("Second"));
		Assert.NotNull(Find("Third"));
		// P1_Jump was held through the previous line, so a frame without it comes first;
		// Input.GetButtonDown is true only on the frame a button becomes held.
		Play("1", "1 P1_Jump", "1");
		Assert.Null(Find("Third"));
		Assert.Equal("Next", Application.loadedLevelName);
	}

	[Fact]
	public void ProceedSceneGoesOnAfterItsTimeOrWithItsButtons()
	{
		ProceedSceneAfterTime t_AfterTime = new GameObject("AfterTime").AddComponent<ProceedSceneAfterTime>();
		t_AfterTime.scene = "Timed";
		// 100 frames (1.67 s) are too soon and 130 more (3.83 s in all) are enough, so the wait
		// ends between the two.
		Play("100");
		Assert.NotEqual("Timed", Application.loadedLevelName);
		Play("30");
		Assert.Equal("Timed", Application.loadedLevelName);

		ProceedSceneWithButtons t_WithButtons = new GameObject("WithButtons").AddComponent<ProceedSceneWithButtons>();
		t_WithButtons.buttons = new string[] { "P1_Start", "P2_Start" };
		t_WithButtons.scene = "Pressed";
		// P3_Start is not in buttons, so the scene stays "Timed"; P2_Start is.
		Play("1 P3_Start");
		Assert.Equal("Timed", Application.loadedLevelName);
		Play("1 P2_Start");
		Assert.Equal("Pressed", Application.loadedLevelName);
	}

	[Fact]
	public void StatControllerDrawsPercentagesThenWaitsForAButton()
	{
		StatController t_Stat = new GameObject("Stat").AddComponent<StatController>();
		t_Stat.T1Text = new GameObject("T1").AddComponent<Text>();
		t_Stat.T2Text = new GameObject("T2").AddComponent<Text>();
		t_Stat.buttons = new string[] { "P1_Start" };
		t_Stat.scene = "Match";
		Play("1 P1_Start");
		Assert.Matches("^\\d+%$", t_Stat.T1Text.text);
		// Still null, since Reset cleared it and no load has happened yet.
		Assert.Null(Application.loadedLevelName);
		// The shown percentages are expected to settle within 130 frames and stay the same over
		// the next 30.
		Play("130");
		string t_Shown = t_Stat.T1Text.text + t_Stat.T2Text.text;
		Play("30");
		Assert.Equal(t_Shown, t_Stat.T1Text.text + t_Stat.T2Text.text);
		Play("1 P1_Start");
		Assert.Equal("Match", Application.loadedLevelName);
	}

	[Fact]
	public void CheckJoysticksControllerShowsEachControllerWhileItsJumpIsHeld()
	{
		CheckJoysticksController t_Check = new GameObject("Check").AddComponent<CheckJoysticksController>();
		t_Check.Controller1 = new GameObject("Controller1");
		t_Check.Controller2 = new GameObject("Controller2");
		t_Check.Controller3 = new GameObject("Controller3");
		t_Check.Controller4 = new GameObject("Controller4");
		// Each controller is shown only while its pad's jump is held, and hidden on the frame it
		// is released.
		Play("1 P2_Jump P4_Jump");
		Assert.Null(Find("Controller1"));
		Assert.NotNull(Find("Controller2"));
		Assert.Null(Find("Controller3"));
		Assert.NotNull(Find("Controller4"));
		Play("1");
		Assert.Null(Find("Controller2"));
	}

	[Fact]
	public void GraphChannelsKeepTheLast1024ValuesNewestFirst()
	{
		Assert.Equal(new Color[] { Color.red, Color.green, Color.blue }, System.Array.ConvertAll(Graph.channel, t_Channel => t_Channel._color));
		// 1025 values into 1024 slots: the newest, 1025, sits at index 0, and the oldest kept, 2,
		// at index 1023, so 1 has dropped out.
		for (int i = 1; i <= 1025; i++)
		{
			Graph.channel[1].Feed(i);
		}
		Assert.Equal(Graph.MAX_HISTORY, Graph.channel[1]._data.Length);
		Assert.Equal(1025f, Graph.channel[1]._data[0]);
		Assert.Equal(2f, Graph.channel[1]._data[1023]);
	}

	[Fact]
	public void FilteredFloatRisesAndFallsEachByItsOwnHalfLife()
	{
		// Half-lives of 1 s rising and 0 falling: from 0 toward 1, each second halves the gap, 0 →
		// 0.5 → 0.75; a fall to 0.2 is immediate.
		FilteredFloat t_Filter = new FilteredFloat(1f, 0f);
		Assert.Equal(0.5f, t_Filter.ToValue(1f, 1f), 4);
		Assert.Equal(0.75f, t_Filter.ToValue(1f, 1f), 4);
		Assert.Equal(0.2f, t_Filter.ToValue(0.2f, 0.01f), 4);

		// The reverse: a rise is immediate, and over 2 s, one half-life, 1 falls halfway to 0, to
		// 0.5.
		t_Filter = new FilteredFloat(0f, 2f);
		Assert.Equal(1f, t_Filter.ToValue(1f, 0.01f), 4);
		Assert.Equal(0.5f, t_Filter.ToValue(0f, 2f), 4);
		t_Filter.Reset();
		Assert.Equal(0f, t_Filter.CurrentValue);
	}
}
