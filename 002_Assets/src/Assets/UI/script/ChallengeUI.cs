/*
 * Shows challenge entries on a pivot that turns about the Y axis in 50-degree steps from 0 to 150,
 * which gives four stops. In Update, a touch drag turns the pivot directly. On release, Update
 * snaps to a stop through the same handlers the arrow buttons use. Those handlers start a timed
 * glide that later Update calls advance until rotationY reaches endval. enable activates the
 * panel, and init_ui_info sets the starting stop.
 */
using UnityEngine;

public class ChallengeUI : MonoBehaviour {
	private GameObject uiobj;
	public UIWidget lastwi,nextwi;
	public UIEventListener lastbtn,nextbtn;
	public Transform scrollpoint;
	public Challenge_item[] challengeitem;
	public float rotationY,preRotationY;
	private float deltaposx;
	private float sensitivityY = 0.5F;
	private float scrollstep = 50f;
	private float starttime = 0f;
	private float intaltime = 0f;
	private float endval;
	private float scrollrate;
	private bool scrollmoveflag = false;
	// Use this for initialization
	private void Start () {
		lastbtn.onClick = OnClicklastBtn;
		nextbtn.onClick = OnClicknextBtn;
	}
	/// <summary>
	/// Needs at least four entries in challengeitem. id picks the starting stop, so 2 gives 100
	/// degrees.
	/// </summary>
	public void init_ui_info(int id)
	{
		setbeginscroll (id);
		MenuPlayerprefs.instance.readChallenge ();
		MenuPlayerprefs.instance.readAllLevel ();
		for(int i=0;i<4;i++)
		{
			challengeitem[i].enable();
		}
		Platform.flurryEvent_challenge (0, 3, 0);		
	}
	/// <summary>
	/// Reloads saved data, then returns the index of the first entry whose enable() returns true,
	/// or -1 when none does.
	/// </summary>
	public int Gethintinfo()
	{
		MenuPlayerprefs.instance.readchall_hint ();
		MenuPlayerprefs.instance.readChallenge ();
		MenuPlayerprefs.instance.readAllLevel ();
		for(int i=0;i<4;i++)
		{
			if(challengeitem[i].enable())
			{
				return i;
			}
		}
		return -1;
	}
	public void setbeginscroll(int num)
	{
		rotationY = num*scrollstep;
		scrollpoint.localRotation = Quaternion.AngleAxis(rotationY,Vector3.up);
	}

	private void Update()
	{
		if (Input.touchCount > 0) {
			if (Input.GetTouch(0).phase == TouchPhase.Moved&&MenuBackController.instance.curstate==MenuUIState.challengeui) {
				// A moving touch cancels any glide in progress, so the finger and the animation
				// never both change rotationY.
				scrollmoveflag = false;
				preRotationY = rotationY;
				if(Input.GetTouch(0).deltaPosition.x<0||Input.GetTouch(0).deltaPosition.x>0)
				{
					deltaposx = Input.GetTouch(0).deltaPosition.x;			
				}
				rotationY -= Input.GetTouch(0).deltaPosition.x*sensitivityY;
				if(rotationY<=0.0f)
				{
					rotationY = 0.0f;
				}
				if(rotationY>=150f)
				{
					rotationY = 150f;
				}
				scrollpoint.localRotation = Quaternion.AngleAxis(rotationY,Vector3.up);
			}	
		}
		if (Input.touchCount ==0) {
			// The finger moved left, so rotation was rising. Passing a stop by more than 8 degrees
			// advances: 60 leaves a remainder of 10 and glides to 100, while a remainder of 1 to 8
			// glides back.
			if(deltaposx<0)
			{
				if((int)rotationY%50>8)
				{
					OnClicknextBtn(null);
				}else if((int)rotationY%50>0)
				{
					OnClicklastBtn(null);
				}
			}
			// The finger moved right, so rotation was falling. It advances only within 8 degrees
			// of the next stop; otherwise it falls to the lower stop.
			if(deltaposx>0)
			{
				if((int)rotationY%50>42)
				{
					OnClicknextBtn(null);
				}else if((int)rotationY%50>0)
				{
					OnClicklastBtn(null);
				}

			}
			deltaposx=0f;
		}

		if (scrollmoveflag) {
			if(Time.time - starttime<intaltime)
			{
				rotationY += Time.deltaTime*scrollrate;
			}else{
				rotationY=endval;
				scrollmoveflag=false;
			}
			scrollpoint.localRotation = Quaternion.AngleAxis(rotationY,Vector3.up);
		}
		if(rotationY<20f)
		{
			lastwi.alpha = 0;
		}else{
			if(lastwi.alpha!=1f)
			{
				lastwi.alpha=1f;
			}
			
		}
		if(rotationY >130f)
		{
			nextwi.alpha = 0;
		}else{
			if(nextwi.alpha!=1f)
			{
				nextwi.alpha = 1f;
			}		
		}
	}
	public void OnClicklastBtn(GameObject btn)
	{
		// Ignored during a glide or at the first stop. A null btn, as sent by the snap in Update,
		// plays no sound.
		if (scrollmoveflag||rotationY<=0.0f) {
			return;		
		}
		if(btn!=null)
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);
		}
		scrollmoveflag = true;
		starttime = Time.time;
		intaltime = 0.8f;
		scrollrate = -scrollstep/intaltime;
		endval = getEndVal (false);
		// Duration scales with distance, so the speed stays at 62.5 degrees per second. From 73 to
		// 50 takes 23/50*0.8 = 0.368 seconds.
		intaltime = (rotationY - endval) / scrollstep * intaltime;
	}
	public void OnClicknextBtn(GameObject btn)
	{
		if (scrollmoveflag || rotationY >= 150f) {
			return;		
		}
		if(btn!=null)
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);
		}
		scrollmoveflag = true;
		starttime = Time.time;
		intaltime = 0.8f;
		scrollrate = scrollstep/intaltime;
		endval = getEndVal (true);
		intaltime = (endval - rotationY) / scrollstep * intaltime;
	}
	/// <summary>
	/// For 73, going up gives 100 and going down gives 50. At exactly 100, going down gives 50.
	/// </summary>
	public float getEndVal(bool isup)
	{
		if (isup) {
			return ((int)(rotationY/scrollstep)+1)*scrollstep;		
		}
		if ((int)rotationY % 50>0) {
			return ((int)(rotationY/scrollstep))*scrollstep;
		}else{
			return ((int)(rotationY/scrollstep)-1)*scrollstep;
		}
	}
	public void enable(int startid)
	{
		if (uiobj == null) {
			uiobj = gameObject;		
		}
		NGUITools.SetActive(uiobj,true);
		init_ui_info (startid);
	}
	public void disable()
	{
		NGUITools.SetActive (uiobj, false);
	}
}
