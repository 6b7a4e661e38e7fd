/*
 * An edit-mode tool that copies child transforms in the scene into the step data of a
 * DataController. Ticking isrunflag triggers one pass in Update. That pass finds the object named
 * "DataController", renames this object to "step"+stepid, and finds the DataStep entry with the
 * matching ID. It then maps children by name: despos, enemy1–6 and fri1–6, where the numbers 1–6
 * map to list indices 0–5.
 */
using UnityEngine;

[ExecuteInEditMode]
public class editsteppos : MonoBehaviour
{
	private int curstep;

	private PosRot tempposrot;

	public DataController alldata;

	public bool isrunflag;

	public int stepid;

	private void Update()
	{
		if (isrunflag)
		{
			alldata = GameObject.Find("DataController").GetComponent<DataController>();
			transform.name = "step" + stepid;
			readinfo();
			isrunflag = false;
		}
	}

	public void readinfo()
	{
		curstep = -1;
		for (int i = 0; i < alldata.DataStep.Count; i++)
		{
			if (alldata.DataStep[i].ID == stepid)
			{
				curstep = i;
				break;
			}
		}
		// If no step has the matching ID, nothing is written and nothing is logged.
		if (curstep == -1)
		{
			return;
		}
		foreach (Transform item in transform)
		{
			switch (item.name)
			{
			case "despos":
				foreach (Transform item2 in item)
				{
					// Each child overwrites despos, so the position of the last child wins.
					alldata.DataStep[curstep].despos = item2.transform.position;
				}
				break;
			case "enemy1":
				addpos(true, 0, item);
				break;
			case "enemy2":
				addpos(true, 1, item);
				break;
			case "enemy3":
				addpos(true, 2, item);
				break;
			case "enemy4":
				addpos(true, 3, item);
				break;
			case "enemy5":
				addpos(true, 4, item);
				break;
			case "enemy6":
				addpos(true, 5, item);
				break;
			case "fri1":
				addpos(false, 0, item);
				break;
			case "fri2":
				addpos(false, 1, item);
				break;
			case "fri3":
				addpos(false, 2, item);
				break;
			case "fri4":
				addpos(false, 3, item);
				break;
			case "fri5":
				addpos(false, 4, item);
				break;
			case "fri6":
				addpos(false, 5, item);
				break;
			}
		}
		Debug.Log("READ OVER!!!  " + stepid + "  : step");
	}

	public void addpos(bool isenemy, int ind, Transform par)
	{
		if (isenemy)
		{
			// An index past the end of the list is ignored.
			if (ind < alldata.DataStep[curstep].enemy_id_num.Count)
			{
				// The old entries are cleared, then rebuilt in hierarchy order from the world
				// positions and Euler angles.
				alldata.DataStep[curstep].enemy_id_num[ind].pos_rot.Clear();
				foreach (Transform item in par)
				{
					tempposrot = null;
					tempposrot = new PosRot();
					tempposrot.pos = item.position;
					tempposrot.rot = item.eulerAngles;
					alldata.DataStep[curstep].enemy_id_num[ind].pos_rot.Add(tempposrot);
				}
			}
		}
		else if (ind < alldata.DataStep[curstep].fri_id_num.Count)
		{
			alldata.DataStep[curstep].fri_id_num[ind].pos_rot.Clear();
			foreach (Transform item2 in par)
			{
				tempposrot = null;
				tempposrot = new PosRot();
				tempposrot.pos = item2.position;
				tempposrot.rot = item2.eulerAngles;
				alldata.DataStep[curstep].fri_id_num[ind].pos_rot.Add(tempposrot);
			}
		}
	}
}
