// Stand-in for Foundation.ExportAttribute: names the selector a member answers to.
using System;
using ObjCRuntime;

namespace Foundation
{
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property)]
	public class ExportAttribute : Attribute
	{
		public ExportAttribute()
		{
		}

		public ExportAttribute(string selector)
		{
			Selector = selector;
		}

		public ExportAttribute(string selector, ArgumentSemantic semantic)
		{
			Selector = selector;
			ArgumentSemantic = semantic;
		}

		public string Selector { get; set; }
		public ArgumentSemantic ArgumentSemantic { get; set; }
	}
}
