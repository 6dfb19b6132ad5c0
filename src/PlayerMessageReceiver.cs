/*
 * Component with empty Start and Update and no behavior of its own.
 */
using UnityEngine;

public class PlayerMessageReceiver : MonoBehaviour
{

	void Start()
	{
		
	}

	void Update()
	{
		
	}
}
