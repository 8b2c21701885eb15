/*
 * Draws a centred row of buttons, one for each child of skillsRoot, inside an area the caller has
 * set up. A click on a button raises that skill's level. The button under the mouse is recorded
 * during repaint and shown in a floating window with its description, next level and cost.
 */
using UnityEngine;

public class SkillTree : MonoBehaviour 
{
    public GameObject skillsRoot;
	
	private Skill hoverSkill;
	private Rect hoverRect;

	void Start () 
	{
	
	}

	void Update () 
	{
	
	}

	public void OnGUISkillTree(Rect windowRect)
	{
	    	if(!skillsRoot)
		{
			return;
		}

	    // IMGUI calls this several times per frame, so hoverSkill is cleared and found again only
	    // in the Repaint pass.
	    if(Event.current.type == EventType.repaint)
		{
			hoverSkill = null;
		}

	    GUILayout.FlexibleSpace();
	    GUILayout.BeginHorizontal();
	    GUILayout.FlexibleSpace();


	    foreach(Transform t in skillsRoot.transform)
		{
                Skill skill = t.GetComponent<Skill>();

		   if(skill  != null && GUILayout.Button(skill.icon))
			{
				skill.Level += 1; 
			}


		   // GetLastRect gives real sizes only after layout, so hover is tested during Repaint.
		   if (Event.current.type == EventType.repaint)
			{

				Rect lastRect = GUILayoutUtility.GetLastRect();

  				if (lastRect.Contains(Event.current.mousePosition))
				{

					hoverSkill = skill;

                    hoverRect = GUILayoutUtility.GetLastRect();
				}
            }
        }
	
	    GUILayout.FlexibleSpace();
	    GUILayout.EndHorizontal();
	    GUILayout.FlexibleSpace();

	    if(hoverSkill != null)
		{
		    // hoverRect is measured inside the area, so the window origin is added. With a window
		    // X of 10 and a button at X 100 and width 50, the popup opens at X 160.
		    GUILayout.Window(100, new Rect(windowRect.x + hoverRect.x + hoverRect.width, windowRect.y +
                hoverRect.y, 200, 100), SkillHoverWindow, hoverSkill.name);

            GUI.BringWindowToFront(100);
		}

	}

	private void SkillHoverWindow(int id)
	{
	    if(!hoverSkill)
		{
			return;
		}

	    if(!string.IsNullOrEmpty(hoverSkill.description))
		{
			GUI.color = Color.black;

	        GUILayout.Label(hoverSkill.description);
	        // Level + 1 shows the level the next click would reach.
	        GUILayout.Label("Level: " + (hoverSkill.Level+1));
	        GUILayout.Label("Cost: " + hoverSkill.Cost);

	        GUI.color = Color.white;
    }
}
}
