/*
 * A MonoBehaviour whose Start and Update hooks are empty.
 */
using UnityEngine;

public class Bridges : MonoBehaviour
{
	void Start ()
	{
		
	}
		
	void Update ()
	{
		
	}
}
