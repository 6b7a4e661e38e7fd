using UnityEngine;
[ExecuteInEditMode ]
public class EditChaMode : MonoBehaviour {
        public DataController alldata;
        public bool isrunflag;
        public int challmode;
        public int modetype;
        public GameChaInfo tempgcinfo;

        private static System.Collections.Generic.Dictionary<string, int> namemap;
        void Update()
        {
            if (isrunflag == true)
            {
                 isrunflag = false;
                alldata = GameObject.Find("DataController").GetComponent<DataController>();
                readinfo();

            }
           

        }
        public void readinfo()
        {
            tempgcinfo = new GameChaInfo();
            tempgcinfo.start_pr = new PosRot() ;
            tempgcinfo.island = -1;
            tempgcinfo.jidi1id = -1;
            tempgcinfo.jidi2id = -1;

            foreach (Transform T in transform)
            {
                string str = T.name;
                if ((str != null))
                {
                    if ((namemap == null))
                    {
                        System.Collections.Generic.Dictionary<string, int> tempdict = new System.Collections.Generic.Dictionary<string, int>(11);
                        tempdict.Add("00_player", 0);
                        tempdict.Add("center", 1);
                        tempdict.Add("AI_JD_1", 2);
                        tempdict.Add("AI_JD_2", 3);
                        tempdict.Add("Fri_JD_1", 4);
                        tempdict.Add("Fri_JD_2", 5);
                        tempdict.Add("AI_JD_3", 6);
                        tempdict.Add("AI_JD_4", 7);                       
                        tempdict.Add("bigisland_single", 8);
                        tempdict.Add("qundao_single", 9); 
                        tempdict.Add("island_double", 10);
                        namemap = tempdict;
                    }

                    int index;
                    if ((namemap.TryGetValue(str, out index)))
                    {
                        switch (index)
                        {
                            case 0:
                            {
                               
                                   tempgcinfo.start_pr.pos= (T.position);
                                   tempgcinfo.start_pr.rot = (T.eulerAngles);

                               
                            }
                                break;
                            case 1:
                            {
                                tempgcinfo.center = (T.position);
                            }
                                break;
                            case 2:
                            {

                                 
                                    tempgcinfo.jidi2id= 0;

                               
                            }
                                break;
                            case 3:
                            {

                                 
                                   
                                    tempgcinfo.jidi2id = 1;

                                 
                            }
                                break;
                            case 4:
                            {

                                  
                                    tempgcinfo.jidi1id = 2;

                              
                            }
                                break;
                            case 5:
                            {

                                 
                                    tempgcinfo.jidi1id = 3;

                                
                            }
                                break;
                            case 6:
                            {

                                 
                                    tempgcinfo.jidi2id = 4;

                               
                            }
                                break;
                            case 7:
                            {

                                 
                                    tempgcinfo.jidi2id = 5;

                                
                            }
                                break;
                            case 8:
                            {


                                    tempgcinfo.island = 0;


                            }
                                break;
                            case 9:
                            {

                               
                                    tempgcinfo.island = 1;

                             
                            }
                                break;
                            case 10:
                            {

                              
                                    tempgcinfo.island =2;

                            }
                                break;
                        }
                    }
                }
            }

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
