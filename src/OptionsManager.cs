using UnityEngine;

public class OptionsManager : MonoBehaviour
{
	public bool InvertAxis;
	public float SensitivityAmt;
	public bool GameComplete;
	public bool Once = true;
	public bool Once2 = true;
	
	/// <summary>
	/// Kept across scene loads so the look settings chosen in the menu reach the gameplay levels.
	/// </summary>
	void Awake()
	{
		// Making the Options Manager not get destroyed on sceneload
		
		DontDestroyOnLoad(transform.gameObject);
	}
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Settings are pushed once per level index (2 and 3). The main menu re-arms both Once
		// flags, so each play-through gets them. Throws if Player_v5 or FPSCamera is
		// missing from the scene.
		if (Once && Application.loadedLevel == 2) 
		{
			GameObject Player = GameObject.Find("Player_v5");
			GameObject FPSCamera = GameObject.Find("FPSCamera");
			MouseLook RefPM = Player.GetComponent<MouseLook>();
			MouseLook RefFPS = FPSCamera.GetComponent<MouseLook>();
			
			// Invert is applied only to the camera, which handles vertical look; sensitivity is
			// applied to both the body and the camera.
			RefFPS.InvertAxis = InvertAxis;
			RefPM.SensitivityAmt = SensitivityAmt;
			RefFPS.SensitivityAmt = SensitivityAmt;
			RefPM.once = true;
			RefFPS.once = true;
			Once = false;
		} 
		
		if (Once2 && Application.loadedLevel == 3) 
		{
			GameObject Player = GameObject.Find("Player_v5");
			GameObject FPSCamera = GameObject.Find("FPSCamera");
			MouseLook RefPM = Player.GetComponent<MouseLook>();
			MouseLook RefFPS = FPSCamera.GetComponent<MouseLook>();
			
			RefFPS.InvertAxis = InvertAxis;
			RefPM.SensitivityAmt = SensitivityAmt;
			RefFPS.SensitivityAmt = SensitivityAmt;
			RefPM.once = true;
			RefFPS.once = true;
			Once2 = false;
		} 
	}
}
