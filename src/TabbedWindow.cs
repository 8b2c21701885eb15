/*
 * Draws a full-screen IMGUI window with a row of tab buttons. OnGUI sizes the window and its inner
 * area from the current skin's "Window" padding each frame. The window function then draws the
 * page for the selected tab before the tab row. The Skills tab hands off to SkillTree and the
 * other tabs show a placeholder label. currentTab keeps the selection between frames.
 */
using UnityEngine;

public class TabbedWindow : MonoBehaviour 
{
	public GUISkin guiSkin;
	public SkillTree skillTree;
	private Rect windowRect;
	private Rect clientRect;
	private string[] tabs = new string[]{"Character", "Skills", "Equipment", "Foo", "Bar"};
	private int currentTab = 0;

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	void OnGUI()
	{
	    if(guiSkin)
		{
			GUI.skin = guiSkin;
		}

	    GUIStyle windowStyle = GUI.skin.GetStyle("Window");

	    windowRect = new Rect(0, 0, Screen.width, Screen.height);

	    // The inner area is inset by the window style's padding. On an 800×600 screen with padding
	    // of 10 on every side it is 780×580.
	    clientRect = new Rect(windowStyle.padding.left, windowStyle.padding.top,
                  windowRect.width - windowStyle.padding.left - windowStyle.padding.right,
                  windowRect.height - windowStyle.padding.top - windowStyle.padding.bottom);


	    GUI.Window(0, windowRect, TabbedWindowFunction, "Tabbed Window");

	}

	void TabbedWindowFunction(int id)
	{
	    // The top 45 pixels of the inner area are left for the tab row.
	    Rect tabRect = new Rect(clientRect.x, clientRect.y + 45, clientRect.width, clientRect.height - 45);

	    GUILayout.BeginArea(tabRect, GUI.skin.GetStyle("Popup"));
            OnGUITabPageContents(tabRect);
	    GUILayout.EndArea();

	    GUILayout.BeginHorizontal();

	    for(int i = 0; i < tabs.Length; ++i)
		{
			string tabName = tabs[i];

			// The selected tab is drawn with the "Tab" style and the others with "TabOff".
			GUIStyle tabStyle = currentTab == i ? GUI.skin.GetStyle("Tab") : GUI.skin.GetStyle("TabOff");

		   if(GUILayout.Button(tabName, tabStyle))
			{
				currentTab = i;
			}
        }
	
	    GUILayout.FlexibleSpace();
	    GUILayout.EndHorizontal();

	}

	void OnGUITabPageContents(Rect tabRect)
	{
		// The match is on the label text, so renaming "Skills" in the tabs array stops the skill
		// tree from showing.
		if(tabs[currentTab] == "Skills" && skillTree)
		{
			skillTree.OnGUISkillTree(tabRect);
		}

		else
		{
		    // The colour is set back to white afterwards so that later controls don't draw in
		    // black.
		    GUI.color = Color.black;

		    GUILayout.Label("Content of " + tabs[currentTab] + " page");

		    GUI.color = Color.white;
		}
	}
}
