/*
 * On screens with an aspect ratio below 1.55, moves the logo and play text to fixed alternate
 * positions once, at Awake.
 */
using UnityEngine;

public class ChangeFOVByRatio : MonoBehaviour
{
	public Camera camera;
	public GameObject logo;
	public GameObject playText;
	
	// Use this for initialization
	void Awake ()
	{
		if(camera.aspect < 1.55f)
		{
			logo.transform.localPosition = new Vector3(-0.471f, 0.94f, 0.177f);
			playText.transform.localPosition = new Vector3(-85.0f, -36f, 0f);
		}
	}
}
