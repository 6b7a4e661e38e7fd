/*
 * Drives one menu card for a challenge type (IDs 6 to 9). It shows whether the challenge is
 * unlocked and how many of three attempts remain, and counts down to the next attempt, which
 * regenerates every chancetime seconds. enable() loads the saved attempt record and this type's
 * three difficulty entries, sets the lock and hint widgets, then calls showtimeinfo. showtimeinfo
 * credits attempts earned while away and arms the per-second countdown that Update runs. Clicking
 * the picture flips the card to its difficulty side, where a difficulty button spends energy and
 * one attempt, saves, and loads the next scene.
 */
using UnityEngine;
public class Challenge_item : MonoBehaviour {
	public int ID;
	public DateSave_Challenge ds_challenge = new DateSave_Challenge();
	public UIEventListener picbtn,helpbtn;
	public UILabel timelabel,numlabel;
	public TweenRotation animaku;
	public UIEventListener closebtn;
	public UIWidget area1wi,area2wi;
	public Transform midtra;
	public UIEventListener[] modebtn;
	public UIWidget[] lockwi;
	public UIWidget[] unlockwi;
	public UILabel[] energylabel;
	public UILabel[] locklabel;
	public UIWidget forlockwi,forchancewi;
	public UILabel forlockinfo;
	public ChallengeData[] challdata;
	/// <summary>
	/// chancetime is in seconds, because intervaltime is derived from ticks divided by 10,000,000.
	/// </summary>
	private int curlevel,chancetime = 14400;
	private int intervaltime;
	private bool showtime;
	public UISprite forhint;
	public UISprite[] backhint;
	private int hintindex;
	private float caltime;
	private bool islostfocus=false;//Is lost focus
	// Use this for initialization
	private void Start () {
		picbtn.onClick = ClickPicBtn;
		helpbtn.onClick = ClickhelpBtn;
		closebtn.onClick = ClickcloseBtn;
		for(int i=0;i<3;i++)
		{
			modebtn[i].onClick = clickmodeBtn;		
		}
	}
	public bool enable()
	{
		bool ishint = false;
		// If the card was left flipped, the tween and transform are reset so the front face shows
		// again.
		if (animaku.transform.localRotation.eulerAngles.y!=0f) {
			animaku.ResetToBeginning();
			animaku.transform.localRotation = Quaternion.Euler(0f,0f,0f);
		}
		showarea1 ();
		// IDs 6 to 9 map to save slots 0 to 3; the switch below fills challdata only for these
		// IDs.
		ds_challenge = MenuPlayerprefs.instance.DS_Challenge [ID - 6];
		curlevel = MenuPlayerprefs.instance.curgamelevel;
		// hintindex is 0, 3, 6 or 9, so challengehint holds three flags per challenge type and
		// hintindex plus difficulty picks one.
		switch (ID) {
		case 6:
			for(int i=0;i<3;i++)
			{
				challdata[i] = MenuDataController.instance.surdata[i].challdata;
				hintindex = 0;
			}
			break;
		case 7:
			for(int i=0;i<3;i++)
			{
				challdata[i] = MenuDataController.instance.tdmdata[i].challdata;
				hintindex = 3;
			}
			break;
		case 8:
			for(int i=0;i<3;i++)
			{
				challdata[i] = MenuDataController.instance.dtbdata[i].challdata;
				hintindex = 6;
			}
			break;
		case 9:
			for(int i=0;i<3;i++)
			{
				challdata[i] = MenuDataController.instance.ffadata[i].challdata;
				hintindex = 9;
			}
			break;
		}
		// Entry 0's openlevel gates the whole card.
		if (curlevel>=challdata[0].openlevel) {
			forchancewi.alpha = 1f;
			forlockwi.alpha = 0f;
			showtimeinfo();
		}else{
			forchancewi.alpha = 0f;
			forlockwi.alpha = 1f;
			// A level becomes chapter-stage text with six stages per chapter: openlevel 14 gives
			// (13/6)+1 = 3 and 13%6+1 = 2, so "pass lv3-2 to unlock".
			forlockinfo.text = "pass lv"+((challdata[0].openlevel-1)/6+1)+"-"+((challdata[0].openlevel-1)%6+1)+" to unlock";
		}
		for (int j=0; j<3; j++) {
			if(curlevel>=challdata[j].openlevel)
			{
				unlockwi[j].alpha=1f;
				lockwi[j].alpha=0f;
				energylabel[j].text = ""+challdata[j].energy;
				// A flag of 0 marks an unlocked difficulty that was never started, and it shows
				// its marker; the return value tells the caller whether any marker is shown.
				if(MenuPlayerprefs.instance.challengehint[hintindex+j]==0)
				{
					backhint[j].enabled=true;
					ishint=true;
				}else{
					backhint[j].enabled=false;
				}
			}else{
				unlockwi[j].alpha=0f;
				lockwi[j].alpha=1f;
				locklabel[j].text ="pass lv"+((challdata[j].openlevel-1)/6+1)+"-"+((challdata[j].openlevel-1)%6+1)+" to unlock";			
			}
		}
		if (ishint) {
			forhint.enabled=true;
		}else{
			forhint.enabled=false;
		}	
		return ishint;
	}
	public void showtimeinfo()
	{
		showtime = false;
		// With all three attempts there is no countdown, so showtime stays false.
		if (ds_challenge.challengenum >= 3) {
			timelabel.text = "Challenge times";
			numlabel.text = "3/3";
		}else{	
			long predatetime; 
			// An empty stored time counts as now, so elapsed time is zero.
			if(ds_challenge.challengetime==string.Empty)
			{
				predatetime = System.DateTime.Now.Ticks;
			}else{
				predatetime = long.Parse(ds_challenge.challengetime);
			}
			long nowdatetime = System.DateTime.Now.Ticks;
			long datetime = nowdatetime - predatetime;
			if(datetime>0)
			{
				// Ticks are 100 ns, so this gives whole seconds; a negative difference from a
				// clock set back is clamped to 0.
				intervaltime = (int)(datetime/10000000);
			}else{
				intervaltime = 0;		
			}

			if(intervaltime>=chancetime)
			{
				// Example: 2 attempts after 18000 s away gives 18000/14400 = 1, reaching 3, so the
				// count is capped and the start time becomes now.
				ds_challenge.challengenum+=intervaltime/chancetime;
				if(ds_challenge.challengenum>=3)
				{
					ds_challenge.challengenum=3;
					ds_challenge.challengetime=System.DateTime.Now.Ticks.ToString();
					timelabel.text = "Challenge times";
					numlabel.text = "3/3";
				}else{
					// With 1 attempt after 18000 s, the count becomes 2 and 3600 s are left over;
					// the start time is moved back by 3600 s so that progress persists, and the
					// countdown shows 10800 s.
					ds_challenge.challengetime=(System.DateTime.Now.Ticks - (long)(intervaltime%chancetime) * 10000000L).ToString();
					intervaltime = chancetime-intervaltime%chancetime;
					numlabel.text = ds_challenge.challengenum+"/3";
					timelabel.text = "Next Chance "+MyMath.longtimeset(intervaltime);
					showtime  = true;
				}
				MenuPlayerprefs.instance.saveChallenge(ID-6,ds_challenge);
			}else{
				// Less than one period has passed, so nothing is credited and the remaining time
				// is shown.
				intervaltime = chancetime-intervaltime%chancetime;
				numlabel.text = ds_challenge.challengenum+"/3";
				timelabel.text = "Next Chance "+MyMath.longtimeset(intervaltime);
				showtime  = true;
			}
		}
	}
	/// <summary>
	/// Counts down once per accumulated second, and the fractional excess is dropped when caltime
	/// resets. At zero it adds an attempt, restarts a full period unless capped, and saves now as
	/// the new start time.
	/// </summary>
	private void Update()
	{
		if (showtime) {
			caltime+=Time.deltaTime;
			if(caltime>=1f)
			{
				caltime = 0f;
				intervaltime--;
				if(intervaltime<=0)
				{
					ds_challenge.challengenum++;
					if(ds_challenge.challengenum>=3)
					{
						timelabel.text = "Challenge times";
						numlabel.text = "3/3";
						showtime = false;
					}else{
						intervaltime = chancetime;
						timelabel.text = "Next Chance "+MyMath.longtimeset(intervaltime);
						numlabel.text = ds_challenge.challengenum+"/3";
						showtime =true;
					}
					ds_challenge.challengetime = System.DateTime.Now.Ticks.ToString();
					MenuPlayerprefs.instance.saveChallenge(ID-6,ds_challenge);
				
				}else{
					timelabel.text = "Next Chance "+MyMath.longtimeset(intervaltime);
				}
			}
		}
	}
	public void showtimefun()
	{
		timelabel.text = "Next Chance ";
		numlabel.text = ds_challenge.challengenum+"/3";
	}
	public void clickmodeBtn(GameObject btn)
	{
		// Buttons are told apart by GameObject name, mapping to difficulty 0 to 2; other names do
		// nothing.
		switch (btn.name) {
		case "easy":
			modeclick(0);
			break;
		case "medium":
			modeclick(1);
			break;
		case "hard":
			modeclick(2);
			break;
		default:
			break;
		}
	}
	public void modeclick(int mode)
	{
		if (challdata [mode].openlevel <= curlevel) {
			if (MenuPlayerprefs.instance.DecEnergy (challdata [mode].energy)) {
				MenuPlayerprefs.instance.setchall_hint (hintindex+mode);
				if(backhint[mode].enabled)
				{
					backhint[mode].enabled=false;
				}
				// At 3 attempts no countdown was running, so the start time is set now, before the
				// decrement, and regeneration counts from this play.
				if(ds_challenge.challengenum==3)
				{
					ds_challenge.challengetime = System.DateTime.Now.Ticks.ToString();
				}
				ds_challenge.challengenum -= 1;
				MenuPlayerprefs.instance.saveChallenge (ID - 6, ds_challenge);
				// ID-5 passes 1 to 4 for challenge IDs 6 to 9.
				Platform.flurryEvent_challenge(ID-5,mode,0);
				GlobalInf.gamemode = TASKMODE.chanllenge;
				GlobalInf.chanllengeid = ID;
				GlobalInf.chanllenge_mode = mode;
				MenuUIController.instance.nextscene ();
			}else{
				MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);
				MenuUIController.instance.enable_chargeui (2);
			}
		} else {
			MonoInstance<AudioController>.instance.play(AudioType.UI_pophit);
			MenuUIController.instance.enable_hitinfoui(hitinfoid.challengelevel);

		}
	}
	public void ClickPicBtn(GameObject btn)
	{
		// The card flips only when unlocked and at least one attempt remains; showarea2 runs 0.25
		// s into the rotation to swap faces.
		if (curlevel >= challdata [0].openlevel) {
			if(ds_challenge.challengenum>0)
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
				animaku.PlayForward();
				Invoke("showarea2",0.25f);
			}else{
				MonoInstance<AudioController>.instance.play(AudioType.UI_pophit);
				MenuUIController.instance.enable_hitinfoui(hitinfoid.challengetimes);

			}
		} else {
			MonoInstance<AudioController>.instance.play(AudioType.UI_pophit);
			MenuUIController.instance.enable_hitinfoui (hitinfoid.challengelevel);

		}
	}
	public void ClickcloseBtn(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		animaku.PlayReverse();
		Invoke("showarea1",0.25f);
	}
	public void showarea1()
	{
		// midtra is turned to match the shown face, 0 for the front and 180 for the back.
		midtra.localRotation = Quaternion.Euler(0 ,0 ,0);
		area1wi.alpha = 1f;
		area2wi.alpha = 0f;
	}
	public void showarea2()
	{
		midtra.localRotation = Quaternion.Euler(0 ,180,0);
		area1wi.alpha = 0f;
		area2wi.alpha = 1f;
	}
	public void ClickhelpBtn(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		MenuUIController.instance.enable_challinfoui (ID);
	}

	void OnApplicationFocus(bool isfocus)
	{
		// After the first loss of focus, each regain reruns enable so attempts are recomputed from
		// real elapsed time.
		if (isfocus) {
			if(islostfocus)
			{
				enable();
			}
		}
		else
		{
			islostfocus = true;
		}
	}
}
