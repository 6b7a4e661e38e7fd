/*
 * Editor-time trigger: when isrunflag is ticked, it adds each direct child's editsteppos component
 * to allsteps, activates every child recursively, then sets isrunflag on every editsteppos in
 * allsteps so each runs its own pass.
 */
using UnityEngine;
using System.Collections.Generic;
[ExecuteInEditMode ]
public class EditAllStep : MonoBehaviour {
    public bool isrunflag=false;    
    public List<editsteppos> allsteps;
    private editsteppos tempedit;
    void Update()
    {
        if (isrunflag == true)
        {
            // Cleared first so one tick of the flag gives exactly one pass.
            isrunflag = false;

            foreach (Transform T in transform)
            {
                tempedit = null;
                tempedit = T.gameObject.GetComponent<editsteppos>();
                if (tempedit != null )
                {
                    // The IndexOf check stops repeated runs from adding the same component twice;
                    // entries added earlier stay in the list.
                    if (allsteps.IndexOf(tempedit) == -1)
                    {
                        allsteps.Add(tempedit);
                    }
                }
                UnityVersionUtil.SetActiveRecursive(T.transform.gameObject, true);
            }
            for (int i = 0; i < allsteps.Count; i++)
            {
                allsteps[i].isrunflag = true;
            }
            

        }
    }
}
