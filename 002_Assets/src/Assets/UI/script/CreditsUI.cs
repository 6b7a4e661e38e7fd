/*
 * Shows a credits panel; its close button plays a sound, hides the panel and brings back the
 * options panel.
 */
using UnityEngine;
public class CreditsUI : MonoBehaviour {
	private GameObject uiobj;
	private bool isshow=false;
	public UIEventListener closebtn;
	// Use this for initialization
	private void Start () {
		closebtn.onClick = OnClickcloseBtn;
	}
	
	public void enable()
	{
		if (uiobj == null) {
			uiobj = gameObject;		
		}
		NGUITools.SetActive (uiobj, true);
		isshow = true;
	}
	public void disable()
	{
		// isshow keeps a second disable from stepping the menu back twice.
		if (!isshow) {
			return;		
		}
		isshow = false;
		NGUITools.SetActive (uiobj, false);
		MenuBackController.instance.BackMenuUIstate ();
		MenuUIController.instance.enable_optionui ();
	}
	public void OnClickcloseBtn(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		disable ();
	}
}
