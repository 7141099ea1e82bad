/*
 * Plays a pop each time the star is enabled. The scale resets to one, then after delayTime iTween
 * grows it elastically by scaleMaxSize over scaleTime. Halfway through that time, each frame
 * closes half the gap back to one until it is within 0.01, and the scale is then set exactly.
 */
using UnityEngine;
using System.Collections;

public class Star : MonoBehaviour
{
    public float scaleTime;
    public float scaleMaxSize;
    public float delayTime;
	// Use this for initialization
	void Start()
    {
	
	}
	
	// Update is called once per frame
	void Update()
    {
	
	}

    void OnEnable()
    {
		StartCoroutine(Scale());
	}

	IEnumerator Scale()
	{
		transform.localScale=Vector3.one;
		yield return new WaitForSeconds(delayTime);
		iTween.ScaleBy(gameObject, iTween.Hash("amount",new Vector3(scaleMaxSize,scaleMaxSize,1),
										"time",scaleTime,
										"easetype",iTween.EaseType.easeOutElastic));
		yield return new WaitForSeconds(scaleTime/2);
		while(Vector3.Distance(Vector3.one,transform.localScale)>0.01f)
		{
			transform.localScale=Vector3.Lerp(transform.localScale, Vector3.one, 0.5f);
			yield return 0;
		}
        transform.localScale = Vector3.one;
		
	}
}
