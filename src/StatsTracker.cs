/*
 * Keeps named integer statistics in two parallel tables, one for the current session and one for
 * the running total, and saves both to a binary file and reads them back. ModifyStat and setStat
 * change both tables at once and create an entry when the name is missing. Each entry carries its
 * own delegate, which AddListener fills and RemoveListener and RemoveListeners empty. The four
 * listener maps record which stats each callback or listener name was attached to, so it can be
 * detached in one call and is not attached twice. isStat tests a value against a threshold, and a
 * stat that was never recorded counts as zero.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;
using static GoalTracker;

using UnityEngine.SocialPlatforms;

public class StatsTracker
{
    /// <summary>
    /// Sets the save path under the platform's persistent data folder. Both tables start empty
    /// until Load or the first stat call fills them.
    /// </summary>
    public StatsTracker()
    {
        // Set session
        saveFileName = Application.persistentDataPath + "/stats.bin";
        sessionStats = new Dictionary<string, StatData>();
        totalStats = new Dictionary<string, StatData>();

        // Listeners
        sessionListeners = new Dictionary<VoidNoParametresDelegate, List<string>>();
        totalListeners = new Dictionary<VoidNoParametresDelegate, List<string>>();
        stringSessionListeners = new Dictionary<string, List<string>>();
        stringTotalListeners = new Dictionary<string, List<string>>();
    }


    #region save
    /// <summary>
    /// Written as the first int of the file; Load reads only files whose first int is 1.
    /// </summary>
    static int SAVE_VERSION = 1;

    /// <summary>
    /// Writes the version, then the session count followed by key and value pairs, then the same
    /// for the total table. BinaryWriter prefixes each string with its length. Only values are
    /// stored, never callbacks. Returns false when a write throws.
    /// </summary>
    public bool Save()
    {
        // The old file is removed before the new one is created, so a failed write leaves no
        // earlier save behind.
        if (File.Exists(saveFileName))
        {
            File.Delete(saveFileName);
        }

        using FileStream fs = new FileStream(saveFileName, FileMode.Create);
        BinaryWriter bw = new BinaryWriter(fs);

        bool success = false;

        try
        {
            bw.Write(SAVE_VERSION);
            bw.Write(sessionStats.Count);
            foreach (KeyValuePair<string, StatData> kvp in sessionStats)
            {
                bw.Write(kvp.Key);
                bw.Write(kvp.Value.val);
            }

            bw.Write(totalStats.Count);
            foreach (KeyValuePair<string, StatData> kvp in totalStats)
            {
                bw.Write(kvp.Key);
                bw.Write(kvp.Value.val);
            }

            bw.Close();
            success = true;
        }
        catch
        {
            return false;
        }
        return success;
    }

    /// <summary>
    /// Returns false without changing anything when no save exists. Otherwise both tables' values
    /// are set to 0 before reading, so they are replaced by the file's contents and never merged
    /// with it, while the entries keep their listeners.
    /// </summary>
    public bool Load()
    {
        if (!File.Exists(saveFileName))
        {
            return false;
        }
        foreach (StatData dat in sessionStats.Values)
        {
            dat.val = 0;
        }
        foreach (StatData dat in totalStats.Values)
        {
            dat.val = 0;
        }


        try
        {
            using FileStream fs = new FileStream(saveFileName, FileMode.Open);
            BinaryReader br = new BinaryReader(fs);

            int fileVerson = br.ReadInt32();
            bool success = false;

            // A version other than 1 leaves success false, which logs an error and deletes the
            // file below.
            switch (fileVerson)
            {
                case 1:
                    int sessionCount = br.ReadInt32();
                    for (int i = 0; i < sessionCount; i++)
                    {
                        ReadEntry(br, sessionStats);
                    }
                    int totalCount = br.ReadInt32();
                    for (int i = 0; i < totalCount; i++)
                    {
                        ReadEntry(br, totalStats);
                    }
                    success = true;
                    foreach(KeyValuePair<string, StatData> kvp in sessionStats)
                    {
                        Debug.Log(kvp.Key);
                        Debug.Log(kvp.Value.val);
                    }
                    Debug.Log(totalStats.Count);
                    foreach (KeyValuePair<string, StatData> kvp in totalStats)
                    {
                        Debug.Log(kvp.Key);
                        Debug.Log(kvp.Value.val);

                    }
                    break;
            }
            if (!success)
            {
                Debug.LogError("Stats Tracker Load failed");
            }

            br.Close();

            if (!success)
            {
                File.Delete(saveFileName);
            }

            return success;
        }
        catch
        {
            // The values were set to 0 before the read began, so after a failure they hold only the
            // values read before it.
            Debug.LogError("Stats Tracker Load failed");
            return false;
        }
    }

    /// <summary>
    /// Reads one name and value into the table. An entry already present takes the file's value
    /// and keeps its listeners.
    /// </summary>
    static void ReadEntry(BinaryReader br, Dictionary<string, StatData> stats)
    {
        string name = br.ReadString();
        StatData data;
        if (stats.TryGetValue(name, out data))
            data.val = br.ReadInt32();
        else
            stats.Add(name, new StatData(br.ReadInt32()));
    }
    #endregion

    /// <summary>
    /// One stat value plus the multicast delegate fired when that value changes. The session entry
    /// and the total entry for the same name are separate objects with separate delegates.
    /// </summary>
    class StatData
    {
        public StatData()
        {

        }

        public StatData(int val)
        {
            this.val = val;
        }

        public int val = 0;
        public VoidNoParametresDelegate callback = null;
    }

    string saveFileName = string.Empty;
    Dictionary<string, StatData> sessionStats;
    Dictionary<string, StatData> totalStats;



    /// <summary>
    /// Map a callback to the stats it listens to, split by table, so the same callback is not
    /// attached twice to one stat and RemoveListeners can detach it everywhere.
    /// </summary>
    Dictionary<VoidNoParametresDelegate, List<string>> sessionListeners;
    Dictionary<VoidNoParametresDelegate, List<string>> totalListeners;
    /// <summary>
    /// Same bookkeeping keyed by a listener name instead of by the delegate.
    /// </summary>
    Dictionary<string, List<string>> stringSessionListeners;
    Dictionary<string, List<string>> stringTotalListeners;

    /// <summary>
    /// Sets only the session values back to 0, keeping their listeners; totals keep growing across sessions.
    /// </summary>
    public void NewSession()
    {
        foreach (StatData dat in sessionStats.Values)
        {
            dat.val = 0;
        }
    }

    /// <summary>
    /// Creates missing entries in both tables starting at val; an entry that already exists keeps
    /// its value, so registering again never resets a stat.
    /// </summary>
    public void RegisterStat(string stat, int val = 0)
    {
        if (!totalStats.ContainsKey(stat))
        {
            StatData dat = new StatData();
            dat.val += val;
            totalStats.Add(stat, dat);
        }

        if (!sessionStats.ContainsKey(stat))
        {
            StatData dat = new StatData();
            dat.val += val;
            sessionStats.Add(stat, dat);
        }
    }

    /// <summary>
    /// Adds change to the session entry and then to the total entry, firing each entry's callback
    /// after its update. For example, session 3 and total 10 with change 2 become 5 and 12. A
    /// missing name is created holding change.
    /// </summary>
    public void ModifyStat(string stat, int change)
    {
        StatData data;

        if (sessionStats.TryGetValue(stat, out data))
        {
            data.val += change;
        }
        else
        {
            data = new StatData();
            data.val += change;
            sessionStats.Add(stat, data);
        }
        if (data.callback != null)
            data.callback();

        if (totalStats.TryGetValue(stat, out data))
        {
            data.val += change;
        }
        else
        {
            data = new StatData();
            data.val += change;
            totalStats.Add(stat, data);
        }
        if (data.callback != null)
            data.callback();
    }

    /// <summary>
    /// Overwrites the value in both tables with val and creates missing entries, firing each entry's
    /// callback after its update.
    /// </summary>
    public void setStat(string stat, int val)
    {
        StatData data;
        if (sessionStats.TryGetValue(stat, out data))
        {
            data.val = val;
        }
        else
        {
            data = new StatData();
            data.val = val;
            sessionStats.Add(stat, data);
        }

        if (data.callback != null)
            data.callback();

        if (totalStats.TryGetValue(stat, out data))
        {
            data.val = val;
        }
        else
        {
            data = new StatData();
            data.val = val;
            totalStats.Add(stat, data);
        }
        if (data.callback != null)
            data.callback();
    }

    /// <summary>
    /// A stat missing from the chosen table reads as 0, the same as one stored as 0.
    /// </summary>
    public int getStat(string stat, bool total)
    {
        StatData data;
        if (total)
        {
            if (totalStats.TryGetValue(stat, out data))
            {
                return data.val;
            }
        }
        else
        {
            if (sessionStats.TryGetValue(stat, out data))
            {
                return data.val;
            }
        }

        return 0;
    }

    /// <summary>
    /// Creates the stat with value 0 if it is missing, so the callback has an entry to hang on.
    /// Delegate keys compare by target and method, so a new delegate for the same method on the
    /// same object counts as the same listener and returns early for a stat it already has.
    /// </summary>
    public void AddListener(string stat, bool total, VoidNoParametresDelegate callback)
    {
        StatData data;
        if (total)
        {
            if (!totalStats.TryGetValue(stat, out data))
            {
                data = new StatData();
                totalStats.Add(stat, data);
            }
            List<string> stats;
            if (!totalListeners.TryGetValue(callback, out stats))
            {
                stats = new List<string>();
                totalListeners.Add(callback, stats);
            }
            else
            {
                foreach (string st in stats)
                {
                    if (st == stat)
                    {
                        return;
                    }
                }
            }

            data.callback += callback;
            stats.Add(stat);
        }
        else
        {
            if (!sessionStats.TryGetValue(stat, out data))
            {
                data = new StatData();
                sessionStats.Add(stat, data);
            }
            List<string> stats;
            if (!sessionListeners.TryGetValue(callback, out stats))
            {
                stats = new List<string>();
                sessionListeners.Add(callback, stats);
            }
            else
            {
                foreach (string st in stats)
                {
                    if (st == stat)
                    {
                        return;
                    }
                }
            }

            data.callback += callback;
            stats.Add(stat);
        }
    }

    /// <summary>
    /// Duplicates are checked per listener name: once a name is attached to a stat, a later call
    /// with the same name and stat returns without adding the new callback.
    /// </summary>
    public void AddListener(string stat, bool total, string listenerName, VoidNoParametresDelegate callback)
    {
        StatData data;
        if (total)
        {
            if (!totalStats.TryGetValue(stat, out data))
            {
                data = new StatData();
                totalStats.Add(stat, data);
            }
            List<string> stats;
            if (!stringTotalListeners.TryGetValue(listenerName, out stats))
            {
                stats = new List<string>();
                stringTotalListeners.Add(listenerName, stats);
            }
            else
            {
                foreach (string st in stats)
                {
                    if (st == stat)
                    {
                        return;
                    }
                }
            }

            data.callback += callback;
            stats.Add(stat);
        }
        else
        {
            if (!sessionStats.TryGetValue(stat, out data))
            {
                data = new StatData();
                sessionStats.Add(stat, data);
            }
            List<string> stats;
            if (!stringSessionListeners.TryGetValue(listenerName, out stats))
            {
                stats = new List<string>();
                stringSessionListeners.Add(listenerName, stats);
            }
            else
            {
                foreach (string st in stats)
                {
                    if (st == stat)
                    {
                        return;
                    }
                }
            }

            data.callback += callback;
            stats.Add(stat);
        }
    }

    /// <summary>
    /// Detaches the delegate from the entry and drops the stat from the delegate's listener map, so
    /// it can be attached again. Removing a delegate that was never added leaves the entry's
    /// callback as it was.
    /// </summary>
    public void RemoveListener(string stat, bool total, VoidNoParametresDelegate callback)
    {
        StatData data;
        List<string> stats;
        if (total)
        {
            if (totalStats.TryGetValue(stat, out data))
            {
                data.callback -= callback;
            }
            if (totalListeners.TryGetValue(callback, out stats))
                stats.Remove(stat);
        }
        else
        {
            if (sessionStats.TryGetValue(stat, out data))
            {
                data.callback -= callback;
            }
            if (sessionListeners.TryGetValue(callback, out stats))
                stats.Remove(stat);
        }
    }

    /// <summary>
    /// Detaches function from every stat recorded under listenerName in both tables, then forgets
    /// the name so it can be attached again.
    /// </summary>
    public void RemoveListeners(string listenerName, VoidNoParametresDelegate function)
    {
        List<string> stats;
        if (stringSessionListeners.TryGetValue(listenerName, out stats))
        {
            foreach (string stat in stats)
            {
                RemoveListener(stat, false, function);
            }
            stringSessionListeners.Remove(listenerName);
        }
        if (stringTotalListeners.TryGetValue(listenerName, out stats))
        {
            foreach (string stat in stats)
            {
                RemoveListener(stat, true, function);
            }
            stringTotalListeners.Remove(listenerName);
        }
    }

    /// <summary>
    /// Same as the named overload, but the stats are looked up by the delegate itself.
    /// </summary>
    public void RemoveListeners(VoidNoParametresDelegate function)
    {
        List<string> stats;
        if (sessionListeners.TryGetValue(function, out stats))
        {
            foreach (string stat in stats.ToArray())
            {
                RemoveListener(stat, false, function);
            }
            sessionListeners.Remove(function);
        }
        if (totalListeners.TryGetValue(function, out stats))
        {
            foreach (string stat in stats.ToArray())
            {
                RemoveListener(stat, true, function);
            }
            totalListeners.Remove(function);
        }
    }

    /// <summary>
    /// A missing stat is compared as 0; for example isStat("kills", 1, MoreEqual, false) with no
    /// session entry tests 0 &gt;= 1 and returns false.
    /// </summary>
    public bool isStat(string stat, int val, StatComparision comparision, bool total)
    {
        StatData data;

        if (total)
        {
            if (totalStats.TryGetValue(stat, out data))
            {
                return Compare(data.val, val, comparision);
            }
            else
            {
                return Compare(0, val, comparision);
            }
        }
        else
        {
            if (sessionStats.TryGetValue(stat, out data))
            {
                return Compare(data.val, val, comparision);
            }
            else
            {
                return Compare(0, val, comparision);
            }
        }
    }
    /// <summary>
    /// val is the stored value and targetValue the threshold on the right-hand side; a comparison
    /// value not handled by the switch returns false.
    /// </summary>
    bool Compare(int val, int targetValue, StatComparision comparision)
    {
        switch(comparision)
        {
            case StatComparision.Equal:
                return val == targetValue;
            case StatComparision.Less:
                return val < targetValue;
            case StatComparision.LessEqual:
                return val <= targetValue;
            case StatComparision.More:
                return val > targetValue;
            case StatComparision.MoreEqual:
                return val >= targetValue;
        }
        return false;
    }
}
