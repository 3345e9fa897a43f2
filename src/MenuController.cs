/*
 * Runs the menu as a sequence of screens held in a state machine. Start registers nine dialog,
 * joystick-check, countdown, button-wait, animation and stats states and enters the first one.
 * Update then advances the machine by the frame's delta time.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuController : MonoBehaviour
{
    private FSM fsm;
    public GameObject BrainsAnimationPrefab;

    void Start()
    {
        this.fsm = new FSM();

        // Each state's id is the string given to its constructor, and SetState below uses the same
        // string, so the two must match exactly.
        FirstDialogState first = new FirstDialogState("FirstDialogState");
        SecondDialogState second = new SecondDialogState("SecondDialogState");
        ThirdDialogState third = new ThirdDialogState("ThirdDialogState");
        CheckJoysticksState joystickCheck = new CheckJoysticksState("CheckJoysticksState");
        FourthDialogState fourth = new FourthDialogState("FourthDialogState");
        CountdownState countdown = new CountdownState("CountdownState");
        WaitForAButtonState waitAButton = new WaitForAButtonState("WaitForAButtonState");
        // Only the brain-synching state gets the animation prefab, so BrainsAnimationPrefab must
        // be assigned in the inspector before that state runs.
        BrainSynchingState brainsychingAnimation = new BrainSynchingState("BrainSynchingState", BrainsAnimationPrefab);
        ShowStatState showstats = new ShowStatState("ShowStatState");

        this.fsm.AddState(first);
        this.fsm.AddState(second);
        this.fsm.AddState(third);
        this.fsm.AddState(joystickCheck);
        this.fsm.AddState(fourth);
        this.fsm.AddState(countdown);
        this.fsm.AddState(waitAButton);
        this.fsm.AddState(brainsychingAnimation);
        this.fsm.AddState(showstats);

        // The state machine is created in Start, so Update must not run before Start has built it.
        this.fsm.SetState("FirstDialogState");
    }

    // Update is called once per frame
    void Update()
    {
        // Passing the frame's delta time lets the states keep time without reading the Time class
        // themselves.
        this.fsm.Update(Time.deltaTime);
    }
}
