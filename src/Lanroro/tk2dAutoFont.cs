/*
 * A singleton component, through SingletonAuto, that exposes one tk2d font data reference.
 */
using UnityEngine;

namespace Lanroro
{
	public class tk2dAutoFont  : SingletonAuto<tk2dAutoFont>
	{
		public tk2dFontData font;
	}
}
