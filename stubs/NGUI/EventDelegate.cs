// Stand-in for NGUI's EventDelegate (headless): a parameterless handler kept in a list (a button's
// onClick, a popup's onChange) and run when the event happens.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	readonly Callback mCallback;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public void Execute()
	{
		if (mCallback != null) mCallback();
	}

	/// <summary>Adds the callback to the list unless it is already there.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		foreach (EventDelegate d in list)
			if (d.mCallback == callback) return d;
		EventDelegate ed = new EventDelegate(callback);
		list.Add(ed);
		return ed;
	}

	public static void Execute(List<EventDelegate> list)
	{
		for (int i = 0; i < list.Count; i++)
			list[i].Execute();
	}
}
