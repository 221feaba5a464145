/*
 * Marks a pooled object (a drop, an enemy, a larva, a bullet) with its pool type and slot and,
 * for an enemy, the item it leaves when it dies.
 */
using UnityEngine;

public class ListObject : MonoBehaviour
{
	public int Index;
	public int Type;
	public DropTypes DroppableItemType = DropTypes.None;
}
