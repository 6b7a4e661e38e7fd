/*
 * Slides a sprite from startx until it nears endx, hides it, waits a random time, then shows it
 * again at startx and repeats. Start scales both ends by the screen width over 800.
 */
using UnityEngine;

public class LightMove : MonoBehaviour {

	public Transform m_transform;
	
	public UISprite cursprite;
	
	public float speed;
	
	public bool isrun;
	
	float temptime;
	
	public float intertime;

	public float startx;
	public float endx;

	// Use this for initialization
	void Start () {
		m_transform=this.transform;
		startx*=(GlobalInf.screenRatioWidth/800f);
		endx*=(GlobalInf.screenRatioWidth/800f);
	}
	
	// Update is called once per frame
	void Update () {
		if(isrun)
		{
			m_transform.Translate(speed*Time.deltaTime,0f,0f,Space.Self);
			if(endx-m_transform.localPosition.x<1f)
			{
				isrun=false;
				cursprite.enabled=false;
				temptime=0;
				// Integer Random.Range excludes the upper bound, so the wait is 8 to 19 seconds.
				intertime= UnityEngine.Random.Range(8,20);
			}
		}
		else
		{
			temptime+=Time.deltaTime;
			if(temptime>intertime)
			{
				m_transform.localPosition=new Vector3(startx,0,0);
				cursprite.enabled=true;
				isrun=true;
			}
		}
	
	}
}
