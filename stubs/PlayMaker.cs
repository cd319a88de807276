// Stand-in for PlayMaker (PlayMakerFSM, HutongGames.PlayMaker): a state machine records every event
// it is sent, in order, and its variables read back what was written. The states' own actions were
// in the scenes and are not run.
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public class Fsm
	{
		public readonly List<string> events = new List<string>();
		public void Event(string eventName) { events.Add(eventName); }
	}

	public class FsmVar<T> { public T Value; }
	public class FsmFloat : FsmVar<float> { }
	public class FsmBool : FsmVar<bool> { }
	public class FsmString : FsmVar<string> { }
	public class FsmColor : FsmVar<Color> { }

	public class FsmVariables
	{
		internal Dictionary<string, object> vars = new Dictionary<string, object>();
		T Get<T>(string name) where T : new()
		{
			if (!vars.TryGetValue(name, out var v)) vars[name] = v = new T();
			return (T)v;
		}
		public FsmFloat GetFsmFloat(string name) { return Get<FsmFloat>(name); }
		public FsmBool GetFsmBool(string name) { return Get<FsmBool>(name); }
		public FsmString GetFsmString(string name) { return Get<FsmString>(name); }
		public FsmColor GetFsmColor(string name) { return Get<FsmColor>(name); }
	}
}

public class PlayMakerFSM : MonoBehaviour
{
	public Fsm Fsm = new Fsm();
	public FsmVariables FsmVariables = new FsmVariables();

	// A copy made by Instantiate gets its own events and its own variables, starting from the original's values.
	internal override void OnCloned()
	{
		Fsm = new Fsm();
		var copy = new FsmVariables();
		foreach (var pair in FsmVariables.vars)
		{
			var v = System.Activator.CreateInstance(pair.Value.GetType());
			var field = pair.Value.GetType().GetField("Value");
			field.SetValue(v, field.GetValue(pair.Value));
			copy.vars[pair.Key] = v;
		}
		FsmVariables = copy;
	}
}
