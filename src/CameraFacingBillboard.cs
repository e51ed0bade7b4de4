/*
 * Turns this object every frame to take the main camera's rotation, so it faces the screen
 * squarely.
 */
using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour 
{
    public Camera m_Camera;
 
	private void Start()
    {
        m_Camera=Camera.main;
    }
 
    private void Update()
    {
        transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward, m_Camera.transform.rotation * Vector3.up);
        
    }
}
