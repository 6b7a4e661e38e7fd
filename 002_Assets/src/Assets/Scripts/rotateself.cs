using UnityEngine;

public class rotateself : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		transform.Rotate(0f,0f,160f,Space.Self);
	}
}
