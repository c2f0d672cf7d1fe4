// Stand-in for NGUI's EventDelegate: a callback kept in the event lists of buttons, sliders, toggles and tweens.
using System;
using System.Collections.Generic;

[Serializable]
public class EventDelegate {
	public delegate void Callback();

	Callback mCallback;

	public EventDelegate(Callback call) { mCallback = call; }

	public void Execute() { if (mCallback != null) mCallback(); }

	// Runs each delegate of the list in order (a copy, so callbacks may change the list).
	public static void Execute(List<EventDelegate> list) {
		if (list == null) return;
		foreach (EventDelegate ed in list.ToArray()) if (ed != null) ed.Execute();
	}

	// Adds the callback unless the list already has it.
	public static void Add(List<EventDelegate> list, Callback call) { Add(list, new EventDelegate(call)); }

	public static void Add(List<EventDelegate> list, EventDelegate ed) {
		if (ed != null && !list.Contains(ed)) list.Add(ed);
	}

	public static bool Remove(List<EventDelegate> list, EventDelegate ed) { return list != null && list.Remove(ed); }

	public override bool Equals(object obj) {
		EventDelegate ed = obj as EventDelegate;
		return ed != null && Equals(mCallback, ed.mCallback);
	}

	public override int GetHashCode() { return mCallback == null ? 0 : mCallback.GetHashCode(); }
}
