/*
 * Tracks named goals and whether each is completed, and stores the completed ones in goals.bin. A
 * check delegate decides when a goal is met, and StatCheck and Goal test conditions against a
 * StatsTracker. RegisterGoal wraps each goal in a SpecificGoalTracker. GetGoalListener hands out
 * its CheckCompleteStatus method, which runs the check and then calls back into CompleteGoal.
 * CompleteGoal marks the goal, rewrites the file and notifies the global listeners with loaded =
 * false. Load notifies the same listeners with loaded = true for each name it reads back.
 */
using UnityEngine;
using System.Collections.Generic;

public class StatCheck
{
	public string name;
	public int val;
	public StatComparision comparision;
	public bool total;
	
	public StatCheck()
	{
	}
	
	public bool Check(StatsTracker tracker)
	{
		return tracker.isStat(name, val, comparision, total);
	}
}

public class Goal {
	
	public string name;
	
	public StatCheck[] statChecks;
	
	public Goal()
	{
	}
	
	/// <summary>
	/// Checks run in order and stop at the first failure, whose index is logged; an empty check
	/// array counts as completed.
	/// </summary>
	public bool Completed(StatsTracker tracker)
	{
		int i = 0;
		foreach(StatCheck check in statChecks)
		{
			if(!check.Check(tracker))
			{
				string s = "Failed goal " + name + " at check " + i;
				Debug.Log(s);
				return false;
			}
			i++;
		}
		
		return true;
	}
}

public class GoalTracker {
	
	private StatsTracker statsTracker;
	/// <summary>
	/// Holds one entry for each goal registered here, but not for goals that only come from Load.
	/// </summary>
	private Dictionary<string, SpecificGoalTracker> goalTrackers = new Dictionary<string, SpecificGoalTracker>();
	private Dictionary<string, bool> goals = new Dictionary<string, bool>();
	private GoalCompletedNotifier goalCompletedNotifier;
	/// <summary>
	/// Set by Initialization, which the constructor calls, so after construction initialized is
	/// true.
	/// </summary>
	private string saveFileName = string.Empty;
	
	public GoalTracker(StatsTracker tracker)
	{
		this.statsTracker = tracker;
		Initialization();
	}
	
	private bool initialized;
	private static int SAVE_VERSION = 1;
	
	void Initialization()
	{
		if(initialized)
			return;
		
		saveFileName = Application.persistentDataPath + "/goals.bin";
		
		initialized = true;
	}
	
	/// <summary>
	/// Returns false only when the tracker is not initialized or writing throws, because
	/// SaveCompletedGoals always returns true.
	/// </summary>
	public bool Save()
	{
		Debug.Log("Saving Goal status");
		if(!initialized)
			return false;
		
		if(System.IO.File.Exists(saveFileName))
		{
			System.IO.File.Delete(saveFileName);
		}
		
		using System.IO.FileStream steam = new System.IO.FileStream(saveFileName, System.IO.FileMode.Create);
		System.IO.BinaryWriter writer = new System.IO.BinaryWriter(steam);
		
		bool completed = false;
		
		try
		{
			// The file layout is an Int32 version first, then one length-prefixed string per
			// completed goal, with no count.
			writer.Write(SAVE_VERSION);
			completed = SaveCompletedGoals(writer);
			
			writer.Close();
		}
		catch
		{
			return false;
		}
		
		return completed;
	}
	
	private bool SaveCompletedGoals(System.IO.BinaryWriter writer)
	{
		foreach(KeyValuePair<string, bool> goal in goals)
		{
			if(goal.Value)
			{
				writer.Write(goal.Key);
			}
		}
		
		return true;
	}
	
	public void ClearSave()
	{
		Debug.Log("Starting to clear goals file");
		
		if(!System.IO.File.Exists(saveFileName))
		{
			Debug.Log("No goals file exsists, abort clear");
			return;
		}
		
		System.IO.File.Delete(saveFileName);
		
		Debug.Log("Done clearing");
	}
	
	public bool Load()
	{
		Debug.Log("Starting to load goals file");
		
		if(!initialized)
		{
			Debug.Log("Not yet initialized abort load");
			return false;
		}
		
		if(!System.IO.File.Exists(saveFileName))
		{
			Debug.Log("No goals file exsists, abort load");
			return false;
		}
		
		try
		{
			using System.IO.FileStream stream = new System.IO.FileStream(saveFileName, System.IO.FileMode.Open);
			System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
			
			int version = reader.ReadInt32();
			
			bool loaded = false;
			
			// Only version 1 is understood; any other version leaves loaded false, so the file is
			// deleted below. An exception instead keeps the file.
			switch(version)
			{
			case 1:
				loaded = LoadCompletedGoals(reader);
				break;
			default:
				Debug.LogError("Load failed");
				break;
			}
			
			reader.Close();
			
			if(!loaded)
			{
				System.IO.File.Delete(saveFileName);
			}
			
			return loaded;
		}
		catch
		{
			Debug.LogError("Load failed");
			return false;
		}
	}
	
	private bool LoadCompletedGoals(System.IO.BinaryReader reader)
	{
		// With no stored count, strings are read until a read throws at the end of the stream. Any
		// exception ends the loop, including Add on a name already present in goals.
		while(true)
		{
			try
			{
				string goal = reader.ReadString();
				goals.Add(goal, true);
				if(goalCompletedNotifier != null)
				{
					goalCompletedNotifier(goal, true);
				}
				
				Debug.Log("Added completed Goal " + goal);
			}
			catch
			{
				break;
			}
		}
		
		return true;
	}

	public int GetGoalCount()
	{
		return goals.Count;
	}
	
	/// <summary>
	/// If Load ran first, a stored name is already in goals, so this returns false and creates no
	/// tracker. GetGoalListener then returns null for that name.
	/// </summary>
	public bool RegisterGoal(string name, goalDelegate goal)
	{
		if(!goals.ContainsKey(name))
		{
			goals.Add(name, false);
			SpecificGoalTracker tracker = new SpecificGoalTracker(name, goal, CompleteGoal, statsTracker);
			goalTrackers.Add(name, tracker);
			
			return true;
		}
		
		Debug.Log(name + " is already a completed goal");
		return false;
	}
	
	public VoidNoParametresDelegate GetGoalListener(string name)
	{
		SpecificGoalTracker specificTracker;
		if(goalTrackers.TryGetValue(name, out specificTracker))
		{
			return specificTracker.CheckCompleteStatus;
		}
		return null;
	}
	
	public void AddGoalCompleteListener(GoalCompletedNotifier notifier)
	{
		goalCompletedNotifier += notifier;
	}
	
	public void AddGoalCompleteListener(string name, SpecificGoalTracker.CompleteGoalDelegate completeDelegate)
	{
		SpecificGoalTracker specificTracker;
		if(goalTrackers.TryGetValue(name, out specificTracker))
		{
			specificTracker.AddCompletionListener(completeDelegate);
		}
	}
	
	public void RemoveGoalCompleteListener(GoalCompletedNotifier notifier)
	{
		goalCompletedNotifier -= notifier;
	}
	
	public void RemoveGoalCompleteListener(string name, SpecificGoalTracker.CompleteGoalDelegate completeDelegate)
	{
		SpecificGoalTracker specificTracker;
		if(goalTrackers.TryGetValue(name, out specificTracker))
		{
			specificTracker.RemoveCompletionListener(completeDelegate);
		}
	}
	
	public bool IsCompleted(string name)
	{
		if(goals.ContainsKey(name))
		{
			return goals[name];
		}
		
		return false;
	}
	
	public void CompleteGoal(string name)
	{
		bool completed = false;
		// Unknown names and names that are already completed are ignored, so global listeners hear
		// about each goal only once per session.
		if(!goals.TryGetValue(name, out completed) || completed)
		{
			Debug.Log("Goal " + name + " not found or is already completed");
			return;
		}
		
		goals[name] = true;
		// The flag stays set even if saving fails; only the notification is skipped then.
		if(Save())
		{
			if(goalCompletedNotifier != null)
			{
				goalCompletedNotifier(name, false);
			}
		}
	}
	
	//delegates
	
	public delegate void GoalCompletedNotifier(string name, bool loaded);
	
	public delegate void VoidNoParametresDelegate();
	public delegate bool goalDelegate(StatsTracker tracker);

	public class SpecificGoalTracker
	{
		public delegate void CompleteGoalDelegate(string name);
		
		private string goalName;
		private goalDelegate checkComplete;
		private StatsTracker statsTracker;
		private CompleteGoalDelegate completeGoal;
		private CompleteGoalDelegate sendComplete;
		
		public SpecificGoalTracker(string name, goalDelegate checkGoal, CompleteGoalDelegate completeGoal, StatsTracker statsTracker)
		{
			goalName = name;
			this.checkComplete = checkGoal;
			this.completeGoal = completeGoal;
			this.statsTracker = statsTracker;
		}
		
		public string GetName()
		{
			return goalName;
		}
		
		public void AddCompletionListener(CompleteGoalDelegate completeCallback)
		{
			sendComplete += completeCallback;
		}
		
		public void RemoveCompletionListener(CompleteGoalDelegate completeCallback)
		{
			sendComplete -= completeCallback;
		}
		
		/// <summary>
		/// completeGoal runs before the per-goal listeners. Those listeners fire every time the
		/// check passes, even when CompleteGoal has already ignored the goal as completed.
		/// </summary>
		public void CheckCompleteStatus()
		{
			if(checkComplete(statsTracker))
			{
				completeGoal(goalName);
				if(sendComplete != null)
				{
					sendComplete(goalName);
				}
			}
		}
	} 
}
