/*
 * A component with an Awake hook and a public Localize method.
 */
using UnityEngine;

namespace Lanroro
{
	public class tk2dLocalizeFontAuto : MonoBehaviour
	{
		void Awake()
		{
		}

		public void Localize()
		{
		}
	}
}
