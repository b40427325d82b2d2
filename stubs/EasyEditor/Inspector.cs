// Stand-in for the EasyEditor add-on: the attribute that marks methods as inspector buttons; it does nothing at run time.
using System;

namespace EasyEditor
{
	[AttributeUsage(AttributeTargets.Method)]
	public class InspectorAttribute : Attribute
	{
	}
}
