// Stand-in for the MotionBlur image effect (outside code, not the effect itself): it keeps the
// blur amount the scripts set; nothing is rendered.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
	public float blurAmount;
}
