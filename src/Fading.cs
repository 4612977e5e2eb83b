/*
 * Draws a full-screen texture whose alpha changes by direction times speed on each GUI pass. It
 * starts opaque and fades to clear from Start, and EndFade reverses it back to opaque.
 */
using UnityEngine;


public class Fading : MonoBehaviour 
{
	private int drawDepth = -1000;
	
	private float alpha = 1.0f;
	private float fadeDir = -1;

	private bool fade = true;

	public Texture2D fadeOutTexture;
	public float fadeSpeed = 0.8f;
	
	
	void Start()
	{
		BeginFade(-1);

	}


	void STOPGUI()
	{
		fade = false;
	}
	
	
	void OnGUI() 
	{
		if (fade) 
		{
				alpha += fadeDir * fadeSpeed * Time.deltaTime;
				// Clamping stops alpha at fully clear or fully opaque instead of drifting past.
				alpha = Mathf.Clamp01(alpha);	
				
				GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);		

				GUI.depth = drawDepth;
				GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), fadeOutTexture);
		}
	}
	
	public float BeginFade (float direction) 
	{
		fadeDir = direction;	

		return(fadeSpeed);
	}	


	public void EndFade ()
	{
		BeginFade(1);
	}
}
