using UnityEngine;

/// <summary>
/// Base class for FSM states. The Id is fixed at construction and is the key the state machine uses
/// to find the state.
/// </summary>
public abstract class State
{
    private string _Id;

    // Use this for initialization
    public abstract void OnEnter();
    
    // Update is called once per frame
    public abstract void Update(float i_DeltaTime);

    public abstract void OnExit();

    public abstract string DoTransitions();

    public string Id
    {
        get
        {
            return this._Id;
        }
    }

    public State(string i_Id)
    {
        this._Id = i_Id;
    }
}
