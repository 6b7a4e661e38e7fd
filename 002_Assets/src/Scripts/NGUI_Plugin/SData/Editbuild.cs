/*
 * Editor-time tool that copies world positions and Euler rotations of placed marker transforms
 * into lists on the scene's DataController. Setting isrunflag makes Update find the object named
 * DataController, clear the flag and, on a sea map, rebuild the AI and friendly building lists and
 * the AI and friendly ship lists; otherwise it rebuilds only the AI start positions. The read
 * methods share one pattern: each root in a list becomes an NPC_ID_num whose ID is the root's
 * index and whose pos_rot holds one PosRot per direct child. readinfo and readinfo_fri fill the
 * land lists but are not called from Update.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class Editbuild : MonoBehaviour
{
    /// <summary>
    /// Overwritten from the scene on every run, so a value set in the Inspector is replaced; if no
    /// object named DataController exists, GameObject.Find returns null and the GetComponent call
    /// throws NullReferenceException.
    /// </summary>
    public DataController alldata;
    public List<Transform> roots;  //敌人建筑
    public List<Transform> roots_fri;//友方建筑
    /// <summary>
    /// Selects what Update rebuilds: true writes the four sea lists, false writes only AIStartPos.
    /// </summary>
    public bool issea;
    public bool isrunflag=false;

    public List<Transform> roots_ship; //AI海上船的目录
    public List<Transform> roots_ship_fri; //友军海上船的目录

    /// <summary>
    /// tempnpc, temppr and posnum are scratch state shared by all read methods; a new NPC_ID_num
    /// and PosRot is created for each entry, so stored items never share one instance.
    /// </summary>
    private NPC_ID_num tempnpc;
    private PosRot temppr;
    public Transform root_start;
    private int posnum;
    void Update()
    {
        if (isrunflag == true)
        {
            alldata = GameObject.Find("DataController").GetComponent<DataController>();
            isrunflag = false;
            if (issea)
            {
                readinfo_sea();
                readinfo_fri_sea();

                readinfo_sea_ship();
                readinfo_sea_ship_fri();
            }
            else
            {
                readAIstartpos();
            }

        }
    }

    public void readAIstartpos()
    {
        // Appends one PosRot per direct child of root_start in hierarchy order; T.transform is T
        // itself, so rot is that child's world Euler angles.
        alldata.AIStartPos.Clear();
        foreach (Transform T in root_start)
        {
            temppr = null;
            temppr = new PosRot();
            temppr.pos = T.position;
            temppr.rot = T.transform.eulerAngles;
            alldata.AIStartPos.Add(temppr);
        }
    }
    public void readinfo()
    {
        alldata.DataBuild_AI.Clear();
        // The old list is cleared before a new one replaces it, so any other holder of the old
        // reference also sees it empty.
        alldata.DataBuild_AI = new List<NPC_ID_num>();

        for (int i = 0; i < roots.Count; i++)
        {
            posnum = 0;
            tempnpc = null;
            tempnpc = new NPC_ID_num();
            // ID is the index within roots, not a value read from the scene; because childless
            // roots are skipped, IDs can have gaps, e.g. roots with 3, 0 and 2 children give
            // entries with ID 0 and 2.
            tempnpc.ID = i;
            tempnpc.pos_rot.Clear();
            // Replaces whatever pos_rot list the new instance was built with.
            tempnpc.pos_rot = new List<PosRot>();
            // Iterating a Transform visits only its direct children, not grandchildren.
            foreach (Transform T in roots[i])
            {
                temppr = null;
                temppr = new PosRot();
                temppr.pos = T.position;
                temppr.rot = T.transform.eulerAngles;

                tempnpc.pos_rot.Add(temppr);
                posnum++;
            }
            // Roots with no children add nothing, so every stored entry has num of at least 1,
            // equal to its pos_rot count.
            if (posnum != 0)
            {
                tempnpc.num = posnum;
                alldata.DataBuild_AI.Add(tempnpc);
            }

        }
    }

    public void readinfo_fri()
    {
        // Same walk as readinfo, but over roots_fri into DataBuild_Fri.
        alldata.DataBuild_Fri.Clear();
        alldata.DataBuild_Fri = new List<NPC_ID_num>();

        for (int i = 0; i < roots_fri.Count; i++)
        {
            posnum = 0;
            tempnpc = null;
            tempnpc = new NPC_ID_num();
            tempnpc.ID = i;
            tempnpc.pos_rot.Clear();
            tempnpc.pos_rot = new List<PosRot>();
            foreach (Transform T in roots_fri[i])
            {
                temppr = null;
                temppr = new PosRot();
                temppr.pos = T.position;
                temppr.rot = T.transform.eulerAngles;

                tempnpc.pos_rot.Add(temppr);
                posnum++;
            }
            if (posnum != 0)
            {
                tempnpc.num = posnum;
                alldata.DataBuild_Fri.Add(tempnpc);
            }

        }
    }

    /// <summary>
    /// AI 海
    /// </summary>
    public void readinfo_sea()
    {
        // Same walk as readinfo over roots, but writes DataBuild_AI_sea; this and the other sea
        // methods are the ones Update calls.
        alldata.DataBuild_AI_sea.Clear();
        alldata.DataBuild_AI_sea = new List<NPC_ID_num>();

        for (int i = 0; i < roots.Count; i++)
        {
            posnum = 0;
            tempnpc = null;
            tempnpc = new NPC_ID_num();
            tempnpc.ID = i;
            tempnpc.pos_rot.Clear();
            tempnpc.pos_rot = new List<PosRot>();
            foreach (Transform T in roots[i])
            {
                temppr = null;
                temppr = new PosRot();
                temppr.pos = T.position;
                temppr.rot = T.transform.eulerAngles;

                tempnpc.pos_rot.Add(temppr);
                posnum++;
            }
            if (posnum != 0)
            {
                tempnpc.num = posnum;
                alldata.DataBuild_AI_sea.Add(tempnpc);
            }

        }
    }

    /// <summary>
    /// 友方 海
    /// </summary>
    public void readinfo_fri_sea()
    {
        // Same walk over roots_fri, written to DataBuild_Fri_sea.
        alldata.DataBuild_Fri_sea.Clear();
        alldata.DataBuild_Fri_sea = new List<NPC_ID_num>();

        for (int i = 0; i < roots_fri.Count; i++)
        {
            posnum = 0;
            tempnpc = null;
            tempnpc = new NPC_ID_num();
            tempnpc.ID = i;
            tempnpc.pos_rot.Clear();
            tempnpc.pos_rot = new List<PosRot>();
            foreach (Transform T in roots_fri[i])
            {
                temppr = null;
                temppr = new PosRot();
                temppr.pos = T.position;
                temppr.rot = T.transform.eulerAngles;

                tempnpc.pos_rot.Add(temppr);
                posnum++;
            }
            if (posnum != 0)
            {
                tempnpc.num = posnum;
                alldata.DataBuild_Fri_sea.Add(tempnpc);
            }

        }
    }

    public void readinfo_sea_ship()
    {
        // Same walk over roots_ship, written to sea_ship_AI.
        alldata.sea_ship_AI.Clear();
        alldata.sea_ship_AI = new List<NPC_ID_num>();

        for (int i = 0; i < roots_ship.Count; i++)
        {
            posnum = 0;
            tempnpc = null;
            tempnpc = new NPC_ID_num();
            tempnpc.ID = i;
            tempnpc.pos_rot.Clear();
            tempnpc.pos_rot = new List<PosRot>();
            foreach (Transform T in roots_ship[i])
            {
                temppr = null;
                temppr = new PosRot();
                temppr.pos = T.position;
                temppr.rot = T.transform.eulerAngles;

                tempnpc.pos_rot.Add(temppr);
                posnum++;
            }
            if (posnum != 0)
            {
                tempnpc.num = posnum;
                alldata.sea_ship_AI.Add(tempnpc);
            }

        }
    }

    public void readinfo_sea_ship_fri()
    {
        // Same walk over roots_ship_fri, written to sea_ship_Fri.
        alldata.sea_ship_Fri.Clear();
        alldata.sea_ship_Fri = new List<NPC_ID_num>();

        for (int i = 0; i < roots_ship_fri.Count; i++)
        {
            posnum = 0;
            tempnpc = null;
            tempnpc = new NPC_ID_num();
            tempnpc.ID = i;
            tempnpc.pos_rot.Clear();
            tempnpc.pos_rot = new List<PosRot>();
            foreach (Transform T in roots_ship_fri[i])
            {
                temppr = null;
                temppr = new PosRot();
                temppr.pos = T.position;
                temppr.rot = T.transform.eulerAngles;

                tempnpc.pos_rot.Add(temppr);
                posnum++;
            }
            if (posnum != 0)
            {
                tempnpc.num = posnum;
                alldata.sea_ship_Fri.Add(tempnpc);
            }

        }
    }
}
