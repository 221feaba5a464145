/*
 * Keeps health as a plain counter: Spawn refills it, TakeDamage subtracts without bounds, and
 * IsDead checks for zero or below.
 */
using UnityEngine;

public class Damageable : MonoBehaviour
{
	public int MaxHealth;
	private int currentHealth;
	
	public virtual void Spawn()
	{
		currentHealth = MaxHealth;
	}
		
	public virtual void TakeDamage(int damage)
	{
		currentHealth -= damage;	
	}
	public virtual bool IsDead()
	{
		return currentHealth <= 0;	
	}
}
