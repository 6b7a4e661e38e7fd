using UnityEngine;

public class muzzleflash : MonoBehaviour {
	
	private Transform m_transform;
	
	// Use this for initialization
	void Start () {
		m_transform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.frameCount % 2 == 0){
			return;
		}
	
		m_transform.localEulerAngles = Vector3.forward*Random.Range(10f,90f);
		m_transform.localScale = Vector3.one*Random.Range(0.5f,1.2f);
	}
}
