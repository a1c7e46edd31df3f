/*
 * In Awake, sets _ZYCam's z by aspect band and keeps its x and y. An aspect above 0.52 and below
 * 0.59 gives -7.5, and an aspect from 0.59 up to 0.65 gives -7. Any other aspect leaves the camera
 * where it is.
 */
using UnityEngine;

public class camreolutionTiling : MonoBehaviour {

	public Camera _ZYCam;
	public Camera thirdCamera;

	void Awake () {
		if(_ZYCam == null) {
			return;
		}
		// For example, 9:16 ≈ 0.5625 gives -7.5, and 10:16 = 0.625 gives -7.
		if(_ZYCam.aspect > 0.52f && _ZYCam.aspect < 0.59f) {
			if(_ZYCam != null){
				_ZYCam.transform.position = new Vector3(_ZYCam.transform.position.x,_ZYCam.transform.position.y,-7.5f);
			}
		} else if(_ZYCam.aspect >= 0.59f && _ZYCam.aspect < 0.65f) {
			if(_ZYCam != null){
				_ZYCam.transform.position = new Vector3(_ZYCam.transform.position.x,_ZYCam.transform.position.y,-7);
			}
		}
	}
	
	
}
