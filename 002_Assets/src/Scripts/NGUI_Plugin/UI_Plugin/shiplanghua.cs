/*
 * Scrolls the shared material's main texture at speed units per second, along negative x when isx
 * is set and along negative y otherwise; every renderer using that material scrolls with it.
 */
using UnityEngine;

public class shiplanghua : MonoBehaviour
{
    private Material material;
    public bool isx;
    public float speed = 0.1f;


    // Use this for initialization
    void Start ()
    {
        this.material = gameObject.renderer.sharedMaterial;
    }
	
	// Update is called once per frame
	void Update ()
	{
	    if (isx)
	    {
            this.material.mainTextureOffset += new Vector2( Time.deltaTime*-(speed), 0);
	    }
        else
        {
            this.material.mainTextureOffset += new Vector2(0, Time.deltaTime * -(speed));
        }
    }
}
