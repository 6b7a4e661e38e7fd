/*
 * Captures a challenge map's layout from the child objects under this one and writes it into a
 * challenge-mode table of the scene's DataController. Ticking isrunflag in the inspector triggers
 * one capture on the next Update, which finds the controller by object name and then calls
 * readinfo. readinfo builds a fresh GameChaInfo from the children's names and transforms, then
 * stores it in the table chosen by challmode, at index modetype.
 */
using UnityEngine;
/// <summary>
/// Update also runs in edit mode, so a capture works without entering play mode.
/// </summary>
[ExecuteInEditMode ]
public class EditChaMode : MonoBehaviour {
        public DataController alldata;
        public bool isrunflag;
        public int challmode;
        public int modetype;
        public GameChaInfo tempgcinfo;

        void Update()
        {
            if (isrunflag == true)
            {
                 // Cleared first so that the flag acts as a one-shot trigger and later Updates
                 // don't repeat the capture.
                 isrunflag = false;
                // Needs an object named exactly "DataController" in the scene; if there is none,
                // Find returns null and this line throws.
                alldata = GameObject.Find("DataController").GetComponent<DataController>();
                readinfo();

            }
           

        }
        public void readinfo()
        {
            // -1 in island, jidi1id and jidi2id means that no matching child was found.
            tempgcinfo = new GameChaInfo();
            tempgcinfo.start_pr = new PosRot() ;
            tempgcinfo.island = -1;
            tempgcinfo.jidi1id = -1;
            tempgcinfo.jidi2id = -1;

            // Only direct children are visited, and their names must match exactly; any other
            // child is ignored. When several children set the same field, the last one in
            // hierarchy order wins.
            foreach (Transform T in transform)
            {
                switch (T.name)
                {
                    case "00_player":
                    {
                               
                           // The player marker's world-space position and Euler angles become the
                           // start pose.
                           tempgcinfo.start_pr.pos= T.position;
                           tempgcinfo.start_pr.rot = T.eulerAngles;

                               
                    }
                        break;
                    case "center":
                    {
                        tempgcinfo.center = T.position;
                    }
                        break;
                    case "AI_JD_1":
                    {

                                 
                            // AI base markers set jidi2id to 0, 1, 4 or 5, and friendly markers
                            // set jidi1id to 2 or 3, so each field ends up holding the code of a
                            // single marker.
                            tempgcinfo.jidi2id= 0;

                               
                    }
                        break;
                    case "AI_JD_2":
                    {

                                 
                                   
                            tempgcinfo.jidi2id = 1;

                                 
                    }
                        break;
                    case "Fri_JD_1":
                    {

                                  
                            tempgcinfo.jidi1id = 2;

                              
                    }
                        break;
                    case "Fri_JD_2":
                    {

                                 
                            tempgcinfo.jidi1id = 3;

                                
                    }
                        break;
                    case "AI_JD_3":
                    {

                                 
                            tempgcinfo.jidi2id = 4;

                               
                    }
                        break;
                    case "AI_JD_4":
                    {

                                 
                            tempgcinfo.jidi2id = 5;

                                
                    }
                        break;
                    case "bigisland_single":
                    {


                            tempgcinfo.island = 0;


                    }
                        break;
                    case "qundao_single":
                    {

                               
                            tempgcinfo.island = 1;

                             
                    }
                        break;
                    case "island_double":
                    {

                              
                            tempgcinfo.island =2;

                    }
                        break;
                }
            }

            // challmode 0 to 3 picks the TDM, survival, DTB or FFA table, and any other value
            // discards the capture; modetype must be a valid index in that table.
            switch (challmode)
            {
                case 0:
                    alldata.tdmdata[modetype].gcinfo = tempgcinfo;
                    break;
                case 1:
                    alldata.surdata[modetype].gcinfo = tempgcinfo;
                    break;
                case 2:
                    alldata.dtbdata[modetype].gcinfo = tempgcinfo;
                    break;
                case 3:
                    alldata.ffadata[modetype].gcinfo = tempgcinfo;
                    break;

            }
        }
        
}
