/*
 * Turns this object every frame to face the main camera found at start.
 */
using UnityEngine;

public class lookatcam : MonoBehaviour
{
	private Transform m_trans;

	private Transform cam;

	private void Start()
	{
		cam = Camera.mainCamera.transform;
		m_trans = transform;
	}

	private void Update()
	{
		m_trans.LookAt(cam);
	}
}
