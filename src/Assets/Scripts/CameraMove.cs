/*
 * Shifts the view in whole steps of 25 units sideways and 14 units vertically whenever the player
 * strays more than half a step from the camera, giving screen-by-screen framing rather than smooth
 * following.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
	public GameObject camera;
	public GameObject player;
	private double cameraspacey;
	private double cameraspacex;
    // Update is called once per frame
    void Update()
    {
		cameraspacey = player.transform.position.y - camera.transform.position.y;
		cameraspacex = player.transform.position.x - camera.transform.position.x;
		if (cameraspacex > 12.5) {
			camera.transform.position += transform.right * 25f;
		} else if(cameraspacex < -12.5) {
			transform.position -= transform.right * 25;
		}
		if (cameraspacey > 7)
		{
			camera.transform.position += transform.up * 14;
		}
		else if (cameraspacey < -7)
		{
			transform.position -= transform.up * 14;
		}

    }
}
