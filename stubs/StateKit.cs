// Stand-in for Prime31's StateKit: a state machine over a context object whose current state
// reasons and updates each frame, with begin and end on a change.
using System;
using System.Collections.Generic;

namespace Prime31.StateKit
{
	public abstract class SKState<T>
	{
		protected SKStateMachine<T> _machine;
		protected T _context;

		internal void setMachineAndContext(SKStateMachine<T> machine, T context)
		{
			_machine = machine;
			_context = context;
			onInitialized();
		}

		public virtual void onInitialized() { }
		public virtual void begin() { }
		public virtual void reason() { }
		public abstract void update(float deltaTime);
		public virtual void end() { }
	}

	public class SKStateMachine<T>
	{
		T _context;
		Dictionary<Type, SKState<T>> _states = new Dictionary<Type, SKState<T>>();

		public SKState<T> currentState { get; private set; }

		public SKStateMachine(T context, SKState<T> initialState)
		{
			_context = context;
			addState(initialState);
			currentState = initialState;
			currentState.begin();
		}

		public void addState(SKState<T> state)
		{
			state.setMachineAndContext(this, _context);
			_states[state.GetType()] = state;
		}

		public void update(float deltaTime)
		{
			currentState.reason();
			currentState.update(deltaTime);
		}

		// A change to the current state does nothing.
		public R changeState<R>() where R : SKState<T>
		{
			if (!(currentState is R))
			{
				currentState.end();
				currentState = _states[typeof(R)];
				currentState.begin();
			}
			return (R)currentState;
		}
	}
}
