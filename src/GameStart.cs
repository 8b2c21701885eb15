/*
 * Shows a full-screen slate for about 5 seconds, then the title for another 5, then loads scene 1,
 * keeping the cursor locked and hidden throughout.
 */
using UnityEngine;

public class GameStart : MonoBehaviour {
	
	public Texture VFSslate;
	public Texture TitleSlate;
	
	private float counter; 
	private bool bStartSlate;
	private bool bStartTitle;
	private bool bStartTimer = true;
	
	public bool playSlates = true;
	public int  guiDepth;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update() 
	{
		Screen.lockCursor = true;
		Screen.showCursor = false;
		
		// playSlates starts true, so the first Update starts the sequence; setting it again resets
		// the flags but not counter.
		if(playSlates)
		{
			bStartTimer = true;
			bStartSlate = true;
			bStartTitle = false;
			playSlates = false;
		}
		
		if(bStartTimer)
			counter += Time.deltaTime;
		
		if(counter > 5.15f)
		{
			bStartSlate = false;
			bStartTitle = true;
		}
		if(counter > 10.15f)
		{
			counter = 0.0f;
			bStartTitle = false;
			bStartTimer = false;
			Application.LoadLevel(1);
		}
	}
	
	void OnGUI()
	{
		// guiDepth orders these slates against other OnGUI scripts; lower depth draws on top.
		GUI.depth = guiDepth;
		if(bStartSlate)
		{
			float W = Screen.width;
			float H = Screen.height;
			
			Rect pos = new Rect(Screen.width * 0, Screen.height * 0, W, H);
			GUI.DrawTexture(pos,VFSslate);
		}
		
		if(bStartTitle)
		{	
			float W = Screen.width;
			float H = Screen.height;
			
			Rect pos = new Rect(Screen.width * 0, Screen.height * 0, W, H);
			GUI.DrawTexture(pos,TitleSlate);
		}
	}
}
