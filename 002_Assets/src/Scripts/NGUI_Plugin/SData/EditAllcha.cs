/*
 * Editor-time trigger: when isrunflag is set, it sets isrunflag on each EditChaMode in allchamode
 * and switches its enabled state off and back on.
 */
using UnityEngine;
[ExecuteInEditMode ]
public class EditAllcha : MonoBehaviour {
    public bool isrunflag=false;    
    public EditChaMode[] allchamode;
    void Update()
    {
        if (isrunflag == true)
        {
            isrunflag = false;
          
            for (int i = 0; i < allchamode.Length; i++)
            {                
                allchamode[i].isrunflag = true;
                // Disabling then re-enabling makes Unity call the component's OnDisable and then
                // OnEnable.
                allchamode[i].enabled = false;
                allchamode[i].enabled = true;
            }
            

        }
    }
}
