/*
 * The side boss idles as the boss does, until its next spew.
 */
using UnityEngine;

public class BossSideIdleState : BossIdleState
{
}
