/*
 * Lays out one wave's enemies by slot and hands them out one at a time. Start builds the layout:
 * fixed-position rules first, then percentage rules filling random remaining slots, then item
 * rules tagging slots for the current round. GetNextEnemy then walks the slots in order until
 * WaveEmpty, and Done reports when the enemy manager has no active enemies.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Wave
{
    private LevelGlobalSettings globalSettings;

    protected List<WaveRuleEnemyPercent> _rulesEnemyPercent = new List<WaveRuleEnemyPercent>();
    protected List<WaveRuleEnemyPosition> _rulesEnemyPosition = new List<WaveRuleEnemyPosition>();
    protected List<WaveRuleItem> _rulesItems = new List<WaveRuleItem>();

    private List<int> _miniBosses = new List<int>();

    protected int _nrEnemies;
    protected int _enemyIndex;

    /// <summary>
    /// Static, so every wave shares and reuses this scratch list of unfilled slot indices while
    /// building its layout.
    /// </summary>
    protected static List<int> _positionsLeftList = new List<int>();
    /// <summary>
    /// Indexed by slot; holds one entry per enemy in spawn order.
    /// </summary>
    protected WaveEnemySpawnData[] _enemySpawnList;


    public Wave(int enemies)
    {
        _nrEnemies = enemies;
        _enemySpawnList = new WaveEnemySpawnData[enemies];

        globalSettings = LevelSpawnController.GlobalLevelInstance;
    }

    public virtual void Restart() { }

    /// <summary>
    /// Moves the index to the end, so no more enemies are handed out and WaveEmpty returns true.
    /// </summary>
    public void Cheat()
    {
        _enemyIndex = _nrEnemies;
    }

    public virtual string GetText(int wave)
    {
        return "WAVE " + wave.ToString() + " START";
    }

    public int GetMaxEnemies()
    {
        return _nrEnemies;
    }

    public virtual bool Done()
    {
        return LevelSpawnController.EnemyManagerInstance.ActiveEnemies() == 0;
    }

    /// <summary>
    /// Must run before GetNextEnemy, which reads the slots built here.
    /// </summary>
    public virtual void Start()
    {
        GenerateSpawnList();
        _enemyIndex = 0;
    }

    public virtual void End()
    {
    }

    /// <summary>
    /// Returns false once every slot has been handed out; otherwise copies the next slot into data
    /// and advances the index.
    /// </summary>
    public bool GetNextEnemy(ref WaveEnemySpawnData data)
    {
        data.Reset();

        if (_enemySpawnList == null)
        {
            return false;
        }

        if (_enemyIndex >= _nrEnemies)
        {
            return false;
        }

        _enemyIndex++;

        data = _enemySpawnList[_enemyIndex-1];

        return true;
    }

    public bool WaveEmpty()
    {
        return _enemyIndex >= _nrEnemies;
    }

    public void AddRulePercentalEnemy(short enemyType, float percent)
    {
        _rulesEnemyPercent.Add(new WaveRuleEnemyPercent(enemyType, percent));
    }

    public void AddRuleEnemyAtPosition(short enemyType, int position)
    {
        _rulesEnemyPosition.Add(new WaveRuleEnemyPosition(false, enemyType, position, -1));
    }

    public void AddRuleMiniBossAtPosition(short enemyType, int position, int round)
    {
        _rulesEnemyPosition.Add(new WaveRuleEnemyPosition(true, enemyType, position, round));
    }

    public void AddRuleBindObjectToEnemy(int position, int round, DropTypes type)
    {
        _rulesItems.Add(new WaveRuleItem(type, position, round));
    }

    private void GenerateSpawnList()
    {
        _miniBosses.Clear();

        int enemiesLeft = _nrEnemies;

        // Grows the shared list to this wave's size, then numbers its first _nrEnemies entries 0,
        // 1, 2 and so on.
        while (_positionsLeftList.Count < _nrEnemies)
        {
            _positionsLeftList.Add(-1);
        }
        for (int i = 0; i < _nrEnemies; i++)
        {
            _positionsLeftList[i] = i;
        }

        WaveEnemySpawnData currentEnemy = new WaveEnemySpawnData();

        //Rules at position
        for (int i = 0; i < _rulesEnemyPosition.Count; i++)
        {
            WaveRuleEnemyPosition rule = _rulesEnemyPosition[i];
            // A round of -1 matches every round; any other round applies only when it equals the
            // current one.
            if (rule.round != -1 && rule.round != globalSettings.CurrentRound)
            {
                continue;
            }
            currentEnemy.Reset();
            currentEnemy.enemyType = rule.type;
            currentEnemy.miniBoss = rule.miniBoss;
            _enemySpawnList[rule.position] = currentEnemy;

            // Remove takes out the slot value rather than an index, so the slot is no longer
            // offered to the percentage rules.
            _positionsLeftList.Remove(rule.position);
            enemiesLeft--;
        }

        _rulesEnemyPercent.Sort(WaveRuleEnemyPercent.Compare);
        for (int i = 0; i < _rulesEnemyPercent.Count; i++)
        {
            WaveRuleEnemyPercent rule = _rulesEnemyPercent[i];

            // Each rule fills the rounded-up share of the whole wave, stopping once no slots
            // remain. For example, 10 enemies at 25 percent gives Ceil(2.5) = 3 slots.
            for(int j = (int)Mathf.Ceil(_nrEnemies*(rule.percent/100f)); j > 0 && enemiesLeft > 0; j--, enemiesLeft--)
            {
                // enemiesLeft equals the number of unfilled slots, so this picks a random index
                // into the remaining ones; RemoveAt then drops that slot.
                int enemyPosition = UnityEngine.Random.Range(0, enemiesLeft);

                currentEnemy.Reset();
                currentEnemy.enemyType = rule.type;
                _enemySpawnList[_positionsLeftList[enemyPosition]] = currentEnemy;
                _positionsLeftList.RemoveAt(enemyPosition);
            }
        }

        for (int i = 0; i < _rulesItems.Count; i++)
        {
            WaveRuleItem rule = _rulesItems[i];
            // Unlike position rules, item rules apply only when their round equals the current
            // round exactly.
            if (rule.round == globalSettings.CurrentRound)
            {
                _enemySpawnList[rule.position].itemType = rule.type;
            }
        }
    }
}
