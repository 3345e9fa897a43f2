/*
 * Lets colliders pass through the parent's box collider: collisions with it are ignored while they
 * are inside this trigger and restored when they leave.
 */
using UnityEngine;

public class PlatformerCollision : MonoBehaviour 
{
	private BoxCollider2D _Collider;
	
	void Start()
	{
		Transform Parent = this.transform.parent;
		
		if (Parent != null)
		{
			_Collider = (BoxCollider2D)Parent.GetComponent(typeof(BoxCollider2D));
		}
	}
	
	void OnTriggerEnter2D(Collider2D collider) 
	{
		Physics2D.IgnoreCollision(collider, _Collider, true);
	}
	
	void OnTriggerExit2D(Collider2D collider) 
	{
		Physics2D.IgnoreCollision(collider, _Collider, false);
	}
}
