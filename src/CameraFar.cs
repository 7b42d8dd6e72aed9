/*
 * Holds a Camera reference; its Start and LateUpdate hooks have empty bodies.
 */
using UnityEngine;

public class CameraFar : MonoBehaviour
{	public Camera cam;
	
	public CameraFar ()
	{
	}
	
	void Start () {}
	
	void LateUpdate ()
	{
	}
}
