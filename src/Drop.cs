/*
 * Wraps one pooled pickup object. Init hides it and tags its ListObject with type and pool index,
 * Activate shows it slightly raised at a position, and IsActive reads the object's active flag.
 */
using UnityEngine;

public class Drop
{
	private GameObject item;
	private ListObject listObject;
	
	public void Init(GameObject gameObject, DropTypes currentType, int index)
	{
		item = gameObject;
		item.SetActiveRecursively(false);
		listObject = item.GetComponent<ListObject>();
		listObject.Index = index;
		listObject.Type = (int)currentType;
	}
	
	public void Activate(Vector3 position)
	{
		item.SetActiveRecursively(true);
		position.y += 0.025f;;
		
		item.transform.position = position;
	}
	
	public void Inactivate()
	{
		item.SetActiveRecursively(false);	
	}
	
	public bool IsActive()
	{
		return item.active;	
	}
	
	public void MoveY (float y)
	{
		item.transform.Translate(0.0f, y, 0.0f);
	}
	public float GetPositionY ()
	{
		return item.transform.position.y;
	}
}
