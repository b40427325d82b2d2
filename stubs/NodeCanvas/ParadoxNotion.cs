// Stand-in for the ParadoxNotion utilities of the NodeCanvas add-on: int comparisons and operations, and the Category attribute.
using System;

namespace ParadoxNotion
{
	public enum CompareMethod { EqualTo, GreaterThan, LessThan, GreaterOrEqualTo, LessOrEqualTo }

	public enum OperationMethod { Set, Add, Subtract, Multiply, Divide }

	public static class OperationTools
	{
		public static bool Compare(int a, int b, CompareMethod cm)
		{
			switch (cm) {
			case CompareMethod.GreaterThan: return a > b;
			case CompareMethod.LessThan: return a < b;
			case CompareMethod.GreaterOrEqualTo: return a >= b;
			case CompareMethod.LessOrEqualTo: return a <= b;
			default: return a == b;
			}
		}

		public static int Operate(int a, int b, OperationMethod om)
		{
			switch (om) {
			case OperationMethod.Add: return a + b;
			case OperationMethod.Subtract: return a - b;
			case OperationMethod.Multiply: return a * b;
			case OperationMethod.Divide: return a / b;
			default: return b;
			}
		}
	}
}

namespace ParadoxNotion.Design
{
	[AttributeUsage(AttributeTargets.Class)]
	public class CategoryAttribute : Attribute
	{
		/// <summary>
		/// The category is dropped here; the real attribute keeps it in a public field.
		/// </summary>
		public CategoryAttribute(string category) { }
	}
}
