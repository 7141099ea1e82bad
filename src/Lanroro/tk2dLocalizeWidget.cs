using UnityEngine;

namespace Lanroro
{
	// localize tk2dTextMeshWidget attached text mesh widget
	public class tk2dLocalizeWidget : MonoBehaviour
	{
		/// <summary>
		/// key is a string field; autoFont below chooses the font path.
		/// </summary>
		public string key;
		
		/**
		 * This is not localizeFont stuff
		 * auto change to autoFont, which based on the localization
		 */
		public bool autoFont;

		void Awake()
		{
		}

		public void Localize()
		{
		}
	}
}
