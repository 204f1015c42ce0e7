/*
 * Declares Unity start, update, collision and trigger handlers, all with empty bodies.
 */
using UnityEngine;

public class ForceFieldScript : MonoBehaviour
{
	void Start ()
	{
	}

	void Update ()
	{
	}

	void OnCollisionEnter (Collision collision)
	{
	}

	void OnCollisionExit (Collision collision)
	{
	}

	void OnTriggerEnter (Collider collision)
	{
	}
}
