/*
 * Sizes this UI element from a design size. It scales uniformly by how the parent rect compares
 * with a 1032 by 600 reference.
 */
using UnityEngine;

public class BTScale : MonoBehaviour
{
	public RectTransform parentsize;
	public float realwidth;
	public float realheight;

	private float scaleX;
	private float scaleY;
	
	// Use this for initialization
	private void Start ()
	{
		scaleX = parentsize.rect.width / 1032f;
		scaleY = parentsize.rect.height / 600f;

		float scale = 0;
	    // The smaller ratio wins so the element fits both axes: a 2064x900 parent gives 2 and 1.5,
	    // so the scale is 1.5.
	    if (scaleX < scaleY)
	    {
	        scale = scaleX;
	    }
	    else
	    {
	        scale = scaleY;
	    }

	    this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(realwidth*scale, realheight*scale);
    }
}
