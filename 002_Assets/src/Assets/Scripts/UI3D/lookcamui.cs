/*
 * Turns this object toward target every frame, in the editor too, and sets its panel depth by
 * distance so nearer objects draw above farther ones.
 */
using UnityEngine;


[ExecuteInEditMode]
public class lookcamui : MonoBehaviour {
	public Transform m_tras;
	float mag;
	public Transform target;
	Vector3 dir;
	public UIPanel panel;

	// Use this for initialization
	void Start () {
		m_tras = transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(target!=null)
		{
			dir = target.position - m_tras.position;
			mag = dir.magnitude;
			// Rotation is skipped near zero distance, where the direction is undefined.
			if (mag > 0.001f)
			{
			   Quaternion rotation = Quaternion.LookRotation(-dir);
			   m_tras.rotation = rotation;
			}
			if(panel.depth != panelnum()){
				panel.depth = panelnum();
			}
		}
		
	}
	public int panelnum(){
		
		// Distance bands: under 2.1 gives 5, under 3 gives 4, under 4 gives 3, otherwise 2. For
		// example, 2.5 units gives 4.
		if(mag<2.1f){
			return 5;
		}
		
		if(mag<3.0f){
			return 4;
		}
		
		if(mag<4.0f){
			return 3;
		}
		return 2;
	}


}
