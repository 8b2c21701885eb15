// Stand-in for the MeshExploder plug-in (outside code, not the plug-in itself): Explode leaves the
// object's pieces where it stood, as one object that clears itself away; nothing is rendered.
using UnityEngine;

public class MeshExploder : MonoBehaviour
{
	public float piecesLifetime = 2f;

	public void Explode()
	{
		GameObject pieces = new GameObject(name + " pieces");
		pieces.transform.position = transform.position;
		pieces.transform.rotation = transform.rotation;
		Destroy(pieces, piecesLifetime);
	}
}
