/*
 * Holds a list of State objects and runs one at a time. Each Update ticks the current state, then
 * asks it for the next state's id. The id "#NO" or the state's own id means stay. Nothing runs
 * until SetState picks a first state by id.
 */
using UnityEngine;
using System.Collections.Generic;



public class FSM
{
	List<State> _States;
	State _CurrentState;
	
	
	public FSM()
	{
		_States = new List<State> ();
	}
	
	public State CurrentState{
		get {
			return _CurrentState;
		}
	}
	
	public void AddState(State i_State)
	{
		_States.Add (i_State);
	}
	public void Clear()
	{
		_States.Clear ();
	}
	
	public void Update(float i_DeltaTime)
	{
		if(_CurrentState != null)
		{
			_CurrentState.Update(i_DeltaTime);
			string t_NewID = _CurrentState.DoTransitions ();
			if(t_NewID != "#NO" && t_NewID != _CurrentState.Id)
			{
				SetState(t_NewID);
			}
		}
	}
	
	/// <summary>
	/// Unknown ids are ignored and the current state stays. If two states share an id, the first
	/// one added wins.
	/// </summary>
	public void SetState(string i_Id)
	{
		foreach(State s in _States)
		{
			if(s.Id == i_Id)
			{
				SetState(s);
				break;
			}
		}
	}
	/// <summary>
	/// OnExit of the old state always runs before OnEnter of the new one.
	/// </summary>
	private void SetState(State s)
	{
		if(_CurrentState != null)
		{
			_CurrentState.OnExit ();
		}
		_CurrentState = s;
		_CurrentState.OnEnter ();
	}
}
