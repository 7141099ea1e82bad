/*
 * Picks one to three random stars, one per second, and grows each by starScaleTime per frame until
 * it reaches starMaxSize.
 */
using UnityEngine;
using System.Collections;

public class StarManager : MonoBehaviour {
	public float starMaxSize;
	public float starScaleTime;
	public GameObject[] stars;

	void Start() {
		StartCoroutine(starAnimation());
	}
	
	IEnumerator bigup(GameObject star){
		bool check = true;
		// Runs only while the x scale is above 0.1 and below starMaxSize, so a star starting at
		// 0.1 or smaller never grows.
		while(0.1f < star.transform.localScale.x && star.transform.localScale.x < starMaxSize) {
			if(check){
				if(star.transform.localScale.x < starMaxSize){
					star.transform.localScale = new Vector3(star.transform.localScale.x + starScaleTime, star.transform.localScale.y + starScaleTime, star.transform.localScale.z + starScaleTime);
				}else if(star.transform.localScale.x > starMaxSize){
					check = false;
				}
			}else{
				if(star.transform.localScale.x > 0){
					star.transform.localScale = new Vector3(star.transform.localScale.x - starScaleTime, star.transform.localScale.y - starScaleTime, star.transform.localScale.z - starScaleTime);
				}else{
					star.transform.localScale = Vector3.zero;
				}
			}
			yield return null;
		}
	}
	IEnumerator starAnimation(){
		int starNum = Random.Range(1, 4);
		for(int i=0; i<starNum; i++){
			// The integer Random.Range excludes its upper bound, so indices run from 0 to 8 and
			// stars needs at least nine entries; the same star can be picked twice.
			int starIndex = Random.Range(0, 9);
			StartCoroutine(bigup(stars[starIndex]));
			yield return new WaitForSeconds(1f);
		}
	}
}
