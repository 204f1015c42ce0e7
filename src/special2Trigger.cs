using UnityEngine;

public class special2Trigger : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void OnEnable ()
	{
		// Whenever this object is enabled, its collider becomes a trigger, so other things pass
		// through it.
		collider.isTrigger = true;
	}
}
