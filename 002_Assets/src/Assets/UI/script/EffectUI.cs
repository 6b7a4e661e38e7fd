/*
 * Flies a particle effect from a given point to a currency button or the reward box label, chosen
 * by effect type 0–3. Update eases it toward the target each frame, hides it on arrival, and
 * refreshes the top bar for types below 3 or the reward box otherwise. enable ignores new requests
 * while one is in flight or when quality is below level0.
 */
using UnityEngine;

public class EffectUI : MonoBehaviour
{
	public Vector3 startpos;
	public Vector3 endpos;
	public bool showeffect;
	public Vector3 dir;
	public Transform moveeffect;
	public ParticleSystem particlesys;
	int type;
	public float speed;
	void Update ()
	{
		if (showeffect) {
			// Lerp by deltaTime*speed covers a fraction of the remaining distance each frame, so
			// the effect slows as it nears the target, and the 0.02 threshold ends the flight.
			moveeffect.transform.position = Vector3.Lerp (moveeffect.transform.position, endpos, Time.deltaTime * speed);
			if (Vector3.Distance (moveeffect.transform.position, endpos) < 0.02f) {
				disable ();
				showeffect = false;
				if(type<3)
				{
					MenuUIController.instance.uplineui.refershinfo();
				}
				else {
					
 				MenuUIController.instance.rewardui.boxui.refershbox();
				}
			}
			
		}
		
	}
	
	public void enable (Vector3 start,int effecttype)
	{
		if (showeffect||GlobalInf.CurrentQuality<SetQuality.level0) {
			return;
		}
		
		type = effecttype;
		startpos = start;
		showeffect = true;
		moveeffect.position = start;
		particlesys.Clear ();
		particlesys.Stop ();
		UnityVersionUtil.SetActiveRecursive (moveeffect.gameObject, true);
		// Any type outside 0–3 keeps the previous endpos.
		switch (effecttype) {
		case 0:
			endpos = MenuUIController.instance.uplineui.moneybtn.transform.position;
			break;
		case 1:
			endpos = MenuUIController.instance.uplineui.diamondbtn.transform.position;
			break;
		case 2:
			endpos = MenuUIController.instance.uplineui.energybtn.transform.position;
			break;
		case 3:
			endpos = MenuUIController.instance.rewardui.boxui.shownumlabel.transform.position;
			break;
		}
		
		
		
		
		dir = endpos - startpos;
		
		dir = dir.normalized;
		particlesys.Play ();
	}
	public void clear ()
	{
		if (showeffect) {
			particlesys.Clear ();
			particlesys.Stop ();
		}
	}
	public void disable ()
	{
		
		UnityVersionUtil.SetActiveRecursive (moveeffect.gameObject, false);
	}
}
