/*
 * Editor-time tool that copies a level layout into the shared DataController. Ticking isrunflag in
 * the Inspector makes the next Update clear the flag, find the scene object named
 * "DataController", rename this object to "level" plus its number, and call readinfo. readinfo
 * then reads this object's children by name into the DataLevel entry indexed by level.
 */
using UnityEngine;

[ExecuteInEditMode]
public class editlevel : MonoBehaviour
{
	public DataController alldata;

	public bool isrunflag;

	public int level;

	private void Update()
	{
		if (isrunflag)
		{
			isrunflag = false;
			alldata = GameObject.Find("DataController").GetComponent<DataController>();
			transform.name = "level" + level;
			readinfo();
		}
	}

	public void readinfo()
	{
		// -1 means no matching child was found, and any later match overwrites it.
		alldata.DataLevel[level].jidi1id = -1;
		alldata.DataLevel[level].jidi2id = -1;
		alldata.DataLevel[level].island = -1;
		// Only direct children are visited, in hierarchy order, so when two markers set the same
		// id the later one wins, e.g. AI_JD_1 then AI_JD_3 leaves jidi2id at 4.
		foreach (Transform item in transform)
		{
			switch (item.name)
			{
			case "00_player":
				alldata.DataLevel[level].start_pr.pos = item.position;
				alldata.DataLevel[level].start_pr.rot = item.eulerAngles;
				break;
			case "center":
				alldata.DataLevel[level].center = item.position;
				break;
			case "AI_JD_1":
				alldata.DataLevel[level].jidi2id = 0;
				break;
			case "AI_JD_2":
				alldata.DataLevel[level].jidi2id = 1;
				break;
			case "Fri_JD_1":
				alldata.DataLevel[level].jidi1id = 2;
				break;
			case "Fri_JD_2":
				alldata.DataLevel[level].jidi1id = 3;
				break;
			case "AI_JD_3":
				alldata.DataLevel[level].jidi2id = 4;
				break;
			case "AI_JD_4":
				alldata.DataLevel[level].jidi2id = 5;
				break;
			case "bigisland_single":
				alldata.DataLevel[level].island = 0;
				break;
			case "qundao_single":
				alldata.DataLevel[level].island = 1;
				break;
			case "island_double":
				alldata.DataLevel[level].island = 2;
				break;
			}
		}
		Debug.Log("edit level:" + level + "  over!");
	}
}
