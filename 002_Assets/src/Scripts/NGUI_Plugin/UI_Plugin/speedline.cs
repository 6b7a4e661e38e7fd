/*
 * Scrolls the shared material's main texture along y at speed units per second and keeps the y
 * offset between -10 and 10.
 */
using UnityEngine;

public class speedline : MonoBehaviour
{

    public Material material;
    public float speed = 1f;


    // Use this for initialization
    void Start ()
	{
	    this.material = gameObject.renderer.sharedMaterial;
	}
	
	// Update is called once per frame
	void Update ()
	{
        this.material.mainTextureOffset += new Vector2(0, Time.deltaTime*(speed)) ;
	    // Shifting by a whole 10 keeps the offset bounded; for example, 10.03 becomes 0.03, and on
	    // a repeating texture a whole-number shift lands on the same place.
	    if (this.material.mainTextureOffset.y >=10)
	    {
	        this.material.mainTextureOffset -= new Vector2(0, 10);

	    }else if (this.material.mainTextureOffset.y <=-10)
	    {
	        this.material.mainTextureOffset += new Vector2(0, 10);
	    }

	}
}
