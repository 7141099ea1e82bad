/*
 * Pairs a file name with a content object of a reference type that has a parameterless
 * constructor. It also holds two object-to-object JSON conversion delegates. Save and Reload are
 * virtual, so subclasses can replace them.
 */
using System;

namespace Lanroro
{
	public class SecurityFile < T > where T : class, new()
	{
		public string fileName;
		public T content;
		
		protected Func < object, object > toJson;
		protected Func < object, object > fromJson;

		public SecurityFile(string name, Func < object, object > toJson, Func < object, object > fromJson)
		{
		}
		
		public virtual void Save()
		{}

		public virtual void Reload()
		{}
	}	
}
