/*
 * Spins a tapped object 180° about y over one second, then snaps it back. TapSelect raycasts each
 * touch that begins or is held and sends settrigger to the collider it hits; settrigger starts a
 * spin only if none is running. Update turns the object and resets it once more than a second has
 * passed since the last spin began.
 */
using UnityEngine;

public class Rotate : MonoBehaviour 
{
	private Vector3 axis = new Vector3(0f,1f,0f);
	private float degrees = 180f;
	private float timespan = 1f;
	private float _rotated;
	private Vector3 _rotationVector;
	public int trigger;
	private int timetrigger;
	float spinStartTime;
	float currentTime;
	
	public void Start()
	{
		axis.Normalize();
		_rotationVector = axis * degrees;
	}
	void Update()
	{

		TapSelect();
		if (trigger == 1) 
		{
			if(timetrigger==1)
			{
				spinStartTime = Time.time;
				timetrigger=0;
			}
			// Turning stops at 180 degrees of progress, but _rotated keeps growing until the
			// reset.
			if (degrees > _rotated) 
			{
				transform.Rotate (_rotationVector * (Time.deltaTime / timespan));
			}
			_rotated += degrees * (Time.deltaTime / timespan);
		} 
		currentTime= Time.time;
		// Holds even when idle, so the rotation is reset on every frame with no tap; spinStartTime
		// marks when the last spin began.
		if (currentTime-spinStartTime >1) 
		{
			trigger=0;
			_rotated=0;
			transform.eulerAngles= Vector3.zero;
		}
	}
	
	public void settrigger()
	{
		if (trigger == 0) 
		{
			trigger = 1;
			timetrigger =1;
		}
	}
	private void OnMouseOver()
	{

	}
	private void TapSelect()
	{
		foreach (Touch t in Input.touches)
		{
			if (t.phase == TouchPhase.Began || t.phase == TouchPhase.Stationary)
			{
				Ray r = Camera.main.ScreenPointToRay(t.position);
				RaycastHit hit;
				if (Physics.Raycast(r,out hit))
				{
					hit.collider.SendMessage("settrigger", 5.0f);
				}
			}
		}
	}
	
}
