/*
 * Advances a step counter once every third frame, and each step runs performLogicStep on every
 * registered creature, then runs and removes the scheduled actions whose step has come.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The battle's logic clock: every creature's performLogicStep runs at a fixed step rate, and scheduled
/// events run at their step.
/// </summary>
public class ExecutionManager : MonoBehaviour
{
	public const int STEPS_PER_SECOND = 10;
	const int FRAMES_PER_STEP = 3;

	public static ExecutionManager Instance { get; private set; }

	public uint CurrentStep { get; private set; }

	readonly List<CreatureController> creatures = new List<CreatureController>();
	readonly List<KeyValuePair<uint, Action>> scheduled = new List<KeyValuePair<uint, Action>>();
	int frames;

	void Awake()
	{
		Instance = this;
	}

	public void Register(CreatureController creature)
	{
		creatures.Add(creature);
	}

	public void EnqueueScheduledEvent(Action<ScheduledEventState> scheduledEvent, ScheduledEventState state, uint stepsFromNow)
	{
		// The due step is absolute: enqueued at step 40 with stepsFromNow 5 it runs when
		// CurrentStep reaches 45; with 0 it runs on the next Step, because Step increments before
		// checking.
		scheduled.Add(new KeyValuePair<uint, Action>(CurrentStep + stepsFromNow, () => scheduledEvent(state)));
	}

	void Update()
	{
		if (++frames % FRAMES_PER_STEP == 0)
		{
			Step();
		}
	}

	public void Step()
	{
		CurrentStep++;
		// Iterating a copy lets creatures register during a step; destroyed Unity objects compare
		// equal to null and are skipped.
		foreach (CreatureController creature in creatures.ToArray())
		{
			if (creature != null)
			{
				creature.performLogicStep();
			}
		}
		// The due list is snapshotted first, so removals and handlers adding events do not disturb
		// the loop; an event added now that is already due waits for the next Step.
		foreach (var due in scheduled.Where(s => s.Key <= CurrentStep).ToList())
		{
			scheduled.Remove(due);
			due.Value();
		}
	}
}
