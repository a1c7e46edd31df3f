/*
 * On a left click, a ray is cast from the main camera through the pointer for up to 200 units.
 * Hitting an object tagged Back_butt starts GoBack and shows a loading dialog. GoBack pulses the
 * button and then loads ModeSelection.
 */
using UnityEngine;
using System.Collections;
using Prime31;
using System;

public class BackButton : MonoBehaviour {
	
	RaycastHit hito;
	public GameObject BackButtB;
	public GameObject Back;
	public Color[] backcolor;
	
	void Start () {
	
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetMouseButtonDown(0)){
			if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out hito, 200)){
				
				if(hito.collider.gameObject.tag=="Back_butt"){
					
					StartCoroutine(GoBack());
					EtceteraAndroid.showProgressDialog (string.Empty, "Loading");
				}
				
			}
		}
	}
	IEnumerator GoBack(){
		// The integer form of Random.Range excludes its upper bound, so the tint comes from
		// backcolor indices 0 through 4.
		BackButtB.GetComponent<Renderer>().material.color=backcolor[UnityEngine.Random.Range(0,5)];
		iTween.ScaleTo(Back,iTween.Hash("x",2.8f,"y",0.8f,"time",0.3f));
		// Each 0.32 s wait slightly outlasts the 0.3 s tween before it, so the grow ends before
		// the shrink starts, and the shrink ends before the scene changes.
		yield return new WaitForSeconds(0.32f);
		iTween.ScaleTo(Back,iTween.Hash("x",2.7f,"y",0.7f,"time",0.3f));
		BackButtB.GetComponent<Renderer>().material.color=Color.white;
		yield return new WaitForSeconds(0.32f);
		Application.LoadLevel("ModeSelection");
	}
}
