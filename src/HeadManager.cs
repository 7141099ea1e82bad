/*
 * Attaches to a game object but does nothing; both Start and Update are empty.
 */
using UnityEngine;

public class HeadManager : MonoBehaviour {
	void Start () {
	
	}

	void Update () {
	
	}
}
