/*
 * Each frame, drops pitch and roll from the object's rotation and keeps only its turn around the
 * vertical axis.
 */
using UnityEngine;
using Holoville.HOTween;

public class RegionManager : MonoBehaviour
{
		public void Start ()
		{
				Debug.Log ("Start regin manager");
		}

		private void Update (){
				transform.rotation = Quaternion.Euler (0, transform.rotation.eulerAngles.y, 0);
		}

}
