using UnityEngine;

public class AnimatedTexture : MonoBehaviour {
	
	// ANIMATETEX = Animated Textures
	
	
	//== Scrolls on the X axis Only
	
	//=== =============================== ===
		
	
	//== How Quickly to Scroll the Image/Texture
	//== Only work on objects with Materials that UNLIME/Emissive Materials
	//==============================================
	public float scrollSpeed = 0.5f;
	//==============================================
	//==============================================
	
	void Start (){}
	
	void Update (){
		// Scroll the Unlit/Emissive Materials along the X-axis
		
		float offset = Time.time * scrollSpeed;
		// The offset is never wrapped and keeps growing with Time.time. For example, speed 0.5
		// gives an offset of 30 after 60 s. The Vector3 loses its z when it becomes the Vector2
		// offset.
		renderer.material.mainTextureOffset = new Vector3( offset, 0);
	}
}
