/*
 * Editor-time trigger: when isrunflag is ticked, it adds each direct child's editlevel component
 * to alllevel, activates every child recursively, then sets isrunflag on every editlevel in
 * alllevel so each runs its own pass.
 */
using UnityEngine;
using System.Collections.Generic;
[ExecuteInEditMode ]
public class EditAllLevel : MonoBehaviour {
    public bool isrunflag=false;    
    public List<editlevel> alllevel;
    private editlevel templevel;
    void Update()
    {
        if (isrunflag == true)
        {
            // Cleared first so one tick of the flag gives exactly one pass.
            isrunflag = false;

            foreach (Transform T in transform)
            {
                templevel = null;
                templevel = T.gameObject.GetComponent<editlevel>();
                if (templevel != null )
                {
                    // The IndexOf check stops repeated runs from adding the same component twice;
                    // entries added earlier stay in the list.
                    if (alllevel.IndexOf(templevel) == -1)
                    {
                        alllevel.Add(templevel);
                    }
                }
                UnityVersionUtil.SetActiveRecursive(T.transform.gameObject, true);
            }
            for (int i = 0; i < alllevel.Count; i++)
            {
                alllevel[i].isrunflag = true;
            }
            

        }
    }
}
