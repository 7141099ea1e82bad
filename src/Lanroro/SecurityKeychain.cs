/*
 * A SecurityFile subclass that hands its name and JSON converters to the base constructor and
 * overrides both Save and Reload.
 */
using System;

namespace Lanroro
{
	public class SecurityKeychain < T > : SecurityFile < T > where T : class, new()
	{
		public SecurityKeychain(string name, Func < object, object > toJson, Func < object, object > fromJson)
			: base(name, toJson, fromJson)
		{
		}

		public override void Save()
		{
		}
		
		public override void Reload()
		{
		}
	}	
}
