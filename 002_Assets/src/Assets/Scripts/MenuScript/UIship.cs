/*
 * Moves a menu ship through local-space waypoints and opens an info popup when it is tapped. Each
 * frame it moves along its own x axis and turns toward the current waypoint, advancing to the next
 * point once within 10 units and halting after the last.
 */
using UnityEngine;

public class UIship : MonoBehaviour {

	public Transform m_transform;
	public Vector3[] waypos;
	public int curwayindex;
	Vector3 dir=Vector3.zero;
	public UIEventListener shipbtn;
	
	// Use this for initialization
	void Start () {
		m_transform=transform;
		if(shipbtn!=null)
			shipbtn.onClick=onclickme;
	}
	
	// Update is called once per frame
	void Update () {
		if(curwayindex>=waypos.Length)//到了最后一个点
			return;
		m_transform.Translate(Time.deltaTime*0.01f,0,0,Space.Self);
		//必须使用局部坐标
		dir=waypos[curwayindex]-gameObject.transform.localPosition;
		if(dir.magnitude<10)
		{
			curwayindex++;
		}
		else
		{
			m_transform.right=Vector3.Lerp(m_transform.right,dir,0.005f*Time.deltaTime);
		}
	}
	
	public void onclickme(GameObject btn)
	{
		MenuUIController.instance.enable_hitinfoui(hitinfoid.ship_click,null);
	}
}
