/*
 * Runs one enemy's states by name. Each frame the current state is updated, then its transitions
 * in the order they were added; the first that fires changes to its target state.
 */
using System.Collections.Generic;
using UnityEngine;

public class FSMMachine
{
	GameObject gameObject;
	FSMEnemyKnowledge knowledge;

	Dictionary<string, FSMState> states = new Dictionary<string, FSMState>();
	Dictionary<string, List<FSMTransition>> transitions = new Dictionary<string, List<FSMTransition>>();

	string startState;
	FSMState currentState;
	List<FSMTransition> currentTransitions;

	public void Setup(GameObject gameObject, FSMEnemyKnowledge knowledge)
	{
		this.gameObject = gameObject;
		this.knowledge = knowledge;
	}

	public void AddState(string name, FSMState state)
	{
		state.gameObject = gameObject;
		state.MyKnowledgeBase = knowledge;
		state.LoadReferences();

		states[name] = state;
		transitions[name] = new List<FSMTransition>();
	}

	public void AddTransition(string fromStateName, FSMTransition transition)
	{
		transition.gameObject = gameObject;
		transition.myEnemyKnowledge = knowledge;
		transition.Startup();

		transitions[fromStateName].Add(transition);
	}

	public void SetStartState(string name)
	{
		startState = name;
		ChangeState(name);
	}

	public void ChangeState(string name)
	{
		if(currentState != null)
		{
			currentState.Unload();
		}

		currentState = states[name];
		currentTransitions = transitions[name];

		for(int i = 0; i < currentTransitions.Count; ++i)
		{
			currentTransitions[i].Restart();
		}

		currentState.Load();
	}

	public void Update(float timeDelta)
	{
		if(currentState == null) return;

		currentState.Update(timeDelta);

		for(int i = 0; i < currentTransitions.Count; ++i)
		{
			if(currentTransitions[i].Update(timeDelta))
			{
				ChangeState(currentTransitions[i].toState);
				return;
			}
		}
	}

	public void SetHit()
	{
		if(currentState != null)
		{
			currentState.Hit();
		}
	}

	/// <summary>
	/// Restarts every state and transition and goes back to the start state; without one the
	/// machine stands still until ChangeState.
	/// </summary>
	public void Restart()
	{
		foreach(FSMState state in states.Values)
		{
			state.Restart();
		}

		foreach(List<FSMTransition> list in transitions.Values)
		{
			foreach(FSMTransition transition in list)
			{
				transition.Restart();
			}
		}

		currentState = null;

		if(startState != null)
		{
			ChangeState(startState);
		}
	}
}
