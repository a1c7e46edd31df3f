/*
 * In Awake, moves mainCam to z = -12 when the screen aspect is between 0.56 and 0.57 or the screen
 * is exactly 1136 pixels high.
 */
using UnityEngine;

public class camreolution : MonoBehaviour {
	public Camera mainCam;
	private float width;
	private float height;
	private float aspect;

	void Awake () {
		width = Screen.width;
		height = Screen.height;
		// Float division: for example, 640/1136 ≈ 0.563, which falls inside the band.
		aspect = width/height;

		if(mainCam != null){
			if(aspect > 0.56f && aspect < 0.57f || Screen.height == 1136) {
				mainCam.transform.position = new Vector3(mainCam.transform.position.x,mainCam.transform.position.y,-12);
			}
		}
	}

}
