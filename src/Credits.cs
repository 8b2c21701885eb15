/*
 * Shows an opening logo over a black plane, then fades a black overlay away, and loads scene 1
 * whenever a skip input is released. Update advances the timers and OnGUI turns them into alpha
 * values for full-screen textures.
 */
using UnityEngine;

public class Credits : MonoBehaviour {
	
	public Texture Black;
	public Texture Logo;

	public GameObject BlackPlane;
	
	public float logocounter;
	public float logofadecounter;
	public float logofadecounter2;
	public float fadecounter;
	
	public float FadeTime = 3;
	public float LogoTime = 1.5f;
	public bool ShowLogo = true;
	public bool fadein = true;
	public float fAlpha;
	public float fFadeAlpha;
	public float fLogoAlpha;
	public bool EndFade;
	
// Use this for initialization
	void Start () 
	{
		logofadecounter2 = LogoTime;
		BlackPlane = GameObject.Find("BlackPlane");
		BlackPlane.renderer.enabled = true;
		BlackPlane.collider.enabled = true;
		fadecounter = FadeTime;
		ShowLogo = true;
		fadein = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		Screen.lockCursor = true;
		Screen.showCursor = false;
		
		// Releasing Jump, Defragment or Pause, Return, or the left mouse button skips to scene
		// index 1 at any point.
		if(Input.GetButtonUp("Jump") || Input.GetButtonUp("Defragment") || Input.GetButtonUp("Pause"))
		{
			Application.LoadLevel(1);
		}
		
		if(Input.GetKeyUp (KeyCode.Return))
			{
				Application.LoadLevel (1);
			}
		
		if(Input.GetMouseButtonUp(0))
		{
			Application.LoadLevel (1);
		}
		
		if(ShowLogo)
			{
				logocounter += Time.deltaTime;
				
				// After 5 seconds the logo phase ends, the black plane's renderer and collider are
				// turned off, and the overlay fade starts.
				if(logocounter >= 5)
				{
				    logocounter = 0;
				    ShowLogo = false;
					BlackPlane.renderer.enabled = false;
					BlackPlane.collider.enabled = false;
					EndFade = true;
				}
				
				// Fade-in alpha is logofadecounter over LogoTime; with the default 1.5 s, at 0.75
				// s it is 0.5. After 1.5 s it is set to FadeTime so the clamped alpha stays 1.
				if(logocounter < 1.5f)
				{
					logofadecounter += Time.deltaTime;
				}
				else if(logocounter > 1.5f)
				{
					logofadecounter = FadeTime;
				}
				
				// From 3.5 s the logo fades out as logofadecounter2 counts down from LogoTime,
				// reaching 0 at 5 s with defaults.
				if(logocounter > 3.5f)
				{
					fadein = false;
					logofadecounter2 = logofadecounter2 - Time.deltaTime;
				}
			}
		
		if(EndFade)
		{
			fadecounter = fadecounter - Time.deltaTime;
			
			if(fadecounter <= 0.0f)
			{
				fadecounter = 0;
				EndFade = false;
			}
		}
	}
	
	void OnGUI()
	{
		if(ShowLogo)
		{
		  float wid = Screen.width;
		  float heigh = Screen.height;
			
			if(fadein)
			{
				fAlpha = logofadecounter/LogoTime;
			}
			else if(!fadein)
			{
				fAlpha = logofadecounter2/LogoTime;
			}
			
			fLogoAlpha = Mathf.Clamp (fAlpha, 0.0f, 1.0f);
			Color colourL = GUI.color;
			colourL.a = fLogoAlpha;
			GUI.color = colourL;
			
			
			Rect B = new Rect(Screen.width * 0.0f, Screen.height * 0.0f, wid, heigh);
			
	  		GUI.DrawTexture (B, Logo);
			
			colourL.a = 1.0f;
			GUI.color = colourL;
		}
		
		if(EndFade)
		{
			float wid2 = Screen.width;
		    float heigh2 = Screen.height;
			
			
			// Overlay alpha falls from 1 to 0 over FadeTime; with the default 3, after 1.5 s it is
			// 0.5.
			fAlpha = fadecounter/FadeTime;
			fFadeAlpha = Mathf.Clamp (fAlpha, 0.0f, 1.0f);
			Color colour = GUI.color;
			colour.a = fFadeAlpha;
			GUI.color = colour;
			
			Rect E = new Rect(Screen.width * 0.0f, Screen.height * 0.0f, wid2, heigh2);
			
			GUI.DrawTexture(E, Black);
			
			colour.a = 1.0f;
			GUI.color = colour;
		}
		
	}
}
