using UnityEngine;

public class Destask : MonoBehaviour
{
    public Transform target;
    public Transform mTrans;
    // Use this for initialization
    void Start()
    {
        target = plane_smothfollow.instance.mainCam.transform;
        mTrans = transform;
    }

    // Update is called once per frame
    void Update()
    {
        // Faces the main camera every frame; the target is only taken once, in Start.
        if (target != null)
        {
            mTrans.LookAt(target);
        }
    }
}
