/*
 * Holds the game's data tables in one scene object and resolves the cross-references between them.
 * Records load with fields that hold another table's ID. Each join_* method walks the referring
 * records, finds the entry whose ID matches, overwrites the field with that entry's list index and
 * logs when nothing matches. -1 marks an empty reference and is left as it is. After a join the
 * field can be used directly as a list position, and a second run would look up those indices as
 * if they were IDs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Awake and OnDestroy also run in the editor, so instance is kept while scenes are being edited.
/// </summary>
[ExecuteInEditMode]
public class DataController : MonoBehaviour
{
    /// <summary>
    /// Set by the first controller to wake, and cleared only by that same object in OnDestroy.
    /// </summary>
    public static DataController instance;
    public List<GameLevel> DataLevel;
    public List<GameStep> DataStep;
    public List<NpcData> DataNPC;
    public List<Attribute> DataAttribute;
    public List<LevelStar> DataLevelstar;
    public List<PosRot> AIStartPos;

    public List<NPC_ID_num> DataBuild_AI ;  //AI所有的
    public List<NPC_ID_num> DataBuild_Fri;    //我方的所有数据


    public List<NPC_ID_num> DataBuild_AI_sea;
    public List<NPC_ID_num> DataBuild_Fri_sea;

    public List<NPC_ID_num> sea_ship_AI; //所有海面船的位置数据AI

    public List<NPC_ID_num> sea_ship_Fri; //所有海面船的位置数据友军

    public List<TDMData> tdmdata;
    public List<DTBData> dtbdata;
    public List<FFAData> ffadata;
    public List<SurData> surdata;

    #region 

    public List<PieceData> piecedata;

    #endregion
    private string debuglog;
    public float[] resultratio = new float[] {1.3f,1f,0.8f,0.6f,0.5f }; 
    void Awake()
    {
        // A later controller does not replace an existing instance; it is reachable only through
        // its own reference.
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Only the step-to-NPC join runs here; the other joins are called on their own.
    /// </summary>
    public void list_join()
    {
        join_step_npc();  
        
    }

   

    /// <summary>
    /// Each mode's join reads only DataAttribute and writes only its own table, so the order of
    /// these four calls doesn't matter.
    /// </summary>
    public void join_challenge_att()
    {
        join_dtb_att();
        join_ffa_att();
        join_sur_att();
        join_tdm_att();
    }
  

    public void join_tdm_att()
    {
        

        // Only the first three TDM entries are remapped, so tdmdata needs at least three; with
        // fewer, the list indexer throws ArgumentOutOfRangeException.
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < DataAttribute.Count; j++)
            {
                // With attribute IDs [101, 205, 330], a planeatt of 205 becomes 1; 999 matches
                // nothing, reaches j == 2 and logs; -1 is skipped on every pass and stays -1.
                if (tdmdata[i].planeatt != -1)
                {
                    if (tdmdata[i].planeatt == DataAttribute[j].ID)
                    {
                        tdmdata[i].planeatt = j;
                        break;
                    }
                    else if (j == DataAttribute.Count - 1)
                    {
                        Debug.Log("tdm " + i + "  not found att!");
                        Debug.Log("can not find id:tdm.planeatt - att");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Remaps each wave's enemy attribute ID in the first three survival entries; a wave list may
    /// have any length, including zero.
    /// </summary>
    public void join_sur_att()
    {
        

        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < surdata[i].enemyatt.Count; j++)
            {

                for (int k = 0; k < DataAttribute.Count; k++)
                {
                    if (surdata[i].enemyatt[j] != -1)
                    {
                        if (surdata[i].enemyatt[j] == DataAttribute[k].ID)
                        {
                            surdata[i].enemyatt[j] = k;
                            break;
                        }
                        else if (k == DataAttribute.Count - 1)
                        {
                            Debug.Log("sur " + i + ": wave:" + j + "  not found att!");
                            Debug.Log("can not find id:sur.enemyatt - att");
                        }
                    }
                }
            }
        }
    }

    public void join_ffa_att()
    {
       

        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < DataAttribute.Count; j++)
            {
                if (ffadata[i].planeatt != -1)
                {
                    if (ffadata[i].planeatt == DataAttribute[j].ID)
                    {
                        ffadata[i].planeatt = j;
                        break;
                    }
                    else if (j == DataAttribute.Count - 1)
                    {
                        Debug.Log("ffa " + i + "  not found att!");
                        Debug.Log("can not find id:ffa.planeatt - att");
                    }
                }
            }
        }
    }

    /// <summary>
    /// For each of the first three DTB entries this does three lookups against DataAttribute: the
    /// plane's attribute, then each building's, then each ship's.
    /// </summary>
    public void join_dtb_att()
    {
        
    
     

        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < DataAttribute.Count; j++)
            {
                if (dtbdata[i].planeatt != -1)
                {
                    if (dtbdata[i].planeatt == DataAttribute[j].ID)
                    {
                        dtbdata[i].planeatt = j;
                        break;
                    }
                    else if (j == DataAttribute.Count - 1)
                    {
                        Debug.Log("dtb " + i + ": plane not found att!");
                        Debug.Log("can not find id:dtb.planeatt-attribute");
                    }
                }
            }
           for (int j = 0; j < dtbdata[i].buildatt.Count; j++)
           {
               for (int k = 0; k < DataAttribute.Count; k++)
               {
                       if (dtbdata[i].buildatt[j] != -1)
                       {
                          if (dtbdata[i].buildatt[j] == DataAttribute[k].ID)
                          {
                             dtbdata[i].buildatt[j] = k;
                            break;
                          }
                          else if (k == DataAttribute.Count - 1)
                          {
                             Debug.Log("dtb " + i + ": build:" + j + "  not found att!");
                             Debug.Log("can not find id: dtb.build - att");
                           }
                       }
                }
            
            }  

           for (int j = 0; j < dtbdata[i].shipatt.Count; j++)
           {
               for (int k = 0; k < DataAttribute.Count; k++)
               {
                       if (dtbdata[i].shipatt[j] != -1)
                       {
                           if (dtbdata[i].shipatt[j] == DataAttribute[k].ID)
                           {
                               dtbdata[i].shipatt[j] = k;
                               break;
                           }
                           else if (k == DataAttribute.Count - 1)
                           {
                               Debug.Log("dtb " + i + ": build:" + j + "  not found att!");
                               Debug.Log("can not find id: dtb.ship - att");
                           }
                       }
                }
            
            }
          

            
        }

    }

    /// <summary>
    /// For example, gamestepid [12, -1, 40] with DataStep IDs [40, 12] becomes [1, -1, 0]; an ID
    /// missing from DataStep is logged and left unchanged.
    /// </summary>
    public void join_level_step()
    {
        //join level_step
        for (int i = 0; i < DataLevel.Count; i++)
        {
            for (int j = 0; j < DataLevel[i].gamestepid.Count; j++)
            {
                if (DataLevel[i].gamestepid[j] != -1)
                {
                    
             
                    for (int n = 0; n < DataStep.Count; n++)
                    {
                       if (DataLevel[i].gamestepid[j] == DataStep[n].ID)
                       {
                           DataLevel[i].gamestepid[j] = n;
                           break;
                       }
                       else if (n == DataStep.Count - 1)
                       {
                           Debug.Log(" can not find the ID:level--step");
                       
                           
                       }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resolves both the enemy and the friendly NPC references of every step to indices into
    /// DataNPC and gathers each miss into one printed report.
    /// </summary>
    public void join_step_npc()
    {
        // Reset on every run; string concatenation treats null as empty, so the report starts
        // clean.
        debuglog = null;
        for (int i = 0; i < DataStep.Count; i++)
        {
            for (int j = 0; j < DataStep[i].enemy_id_num.Count; j++)
            {
                for (int n = 0; n < DataNPC.Count; n++)
                {
                    if (DataStep[i].enemy_id_num[j].ID != -1)
                    {
                        if (DataStep[i].enemy_id_num[j].ID == DataNPC[n].ID)
                        {
                            DataStep[i].enemy_id_num[j].ID = n;
                            break;
                        }
                        else if (n == DataNPC.Count - 1)
                        {
                            // Each report line is the step ID, then the 1-based slot; a step with
                            // ID 7 whose second enemy is unknown adds "7: enemy  2".
                            debuglog += DataStep[i].ID + ": enemy  " + (j + 1) + "\n";
                            Debug.Log(DataStep[i].ID + ": enemy  " + (j + 1));
                            Debug.Log(" can not find id: step_enemy_id--npc");
                            
                        }
                    }
                }
            }
            for (int j = 0; j < DataStep[i].fri_id_num.Count; j++)
            {
                for (int n = 0; n < DataNPC.Count; n++)
                {
                    if (DataStep[i].fri_id_num[j].ID != -1)
                    {
                        if (DataStep[i].fri_id_num[j].ID == DataNPC[n].ID)
                        {
                            DataStep[i].fri_id_num[j].ID = n;
                            break;
                        }
                        else if (n == DataNPC.Count - 1)
                        {
                            debuglog += DataStep[i].ID + ": fri  " + (j + 1) + "\n";
                            Debug.Log(DataStep[i].ID + ": fri  " + (j + 1));
                            
                            Debug.Log(" can not find id: step_fri_id--npc");
                        }
                    }
                }
            }
        
        }
        // The collected misses are printed once at the end; if nothing missed, debuglog is still
        // null here.
        print(debuglog);
    }
    /// <summary>
    /// Changes only attribute_id, while the step join reads only DataNPC's ID, so this join and
    /// join_step_npc can run in either order.
    /// </summary>
    public void join_npc_att()
    {
        for (int i = 0; i < DataNPC.Count; i++)
        {
            for (int j = 0; j < DataAttribute.Count; j++)
            {
                if (DataNPC[i].attribute_id != -1)
                {
                    if (DataNPC[i].attribute_id == DataAttribute[j].ID)
                    {
                        DataNPC[i].attribute_id = j;
                        break;
                    }
                    else if (j == DataAttribute.Count - 1)
                    {
                        Debug.Log("can not find id:npc_att--attribute");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Star condition IDs are resolved the same way, into indices into DataLevelstar.
    /// </summary>
    public void join_level_star()
    {
        for (int i = 0; i < DataLevel.Count; i++)
        {
            for (int j = 0; j < DataLevel[i].starid.Count; j++)
            {
                if (DataLevel[i].starid[j] != -1)
                {
                   
                        for (int k = 0; k < DataLevelstar.Count; k++)
                        {
                            if (DataLevel[i].starid[j] == DataLevelstar[k].ID)
                            {
                                DataLevel[i].starid[j] = k;
                                break;
                            }
                            else if (k == DataLevelstar.Count-1)
                            {
                                Debug.Log(" can not find the ID:level--star");
                                
                            }
                        
                    }
                }
            }
        }
    }
    /// <summary>
    /// 获取碎片数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public PieceData Getpiece(int id)
    {
        // id is used as a list position and is not matched against any ID field; an id at or past
        // the end prints a message and returns null, so callers must check the result.
        if (id < piecedata.Count)
        {
            return piecedata[id];
        }
        print("not found piece!");
        return null;
    }

    void OnDestroy()
    {
        // Only the registered controller clears the static, so destroying a duplicate leaves the
        // live instance in place.
        if (instance == this)
        {
            instance = null;
        }
    }
}
