// Replacement of Boo's late-bound runtime (Boo.Lang.Runtime.RuntimeServices), written from the
// calls the game's scripts make. Member lookup, overloads and numeric conversions are done here
// with reflection; operators go through C#'s own runtime binder.
using System;
using System.Reflection;
using Microsoft.CSharp.RuntimeBinder;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;

		public static object GetProperty(object target, string name)
		{
			if (target is string s && name == "length")
				return s.Length;
			MemberInfo member = FindMember(target, name);
			return member is FieldInfo field ? field.GetValue(target) : ((PropertyInfo)member).GetValue(target);
		}

		public static object SetProperty(object target, string name, object value)
		{
			MemberInfo member = FindMember(target, name);
			if (member is FieldInfo field)
				field.SetValue(target, Coerce(value, field.FieldType));
			else
				((PropertyInfo)member).SetValue(target, Coerce(value, ((PropertyInfo)member).PropertyType));
			return value;
		}

		/// <summary>Reads target.name[index], an element of a UnityScript Array.</summary>
		public static object GetSlice(object target, string name, object[] args)
		{
			// GetSlice only handles a UnityScript Array and reads only the first index. Any other
			// value fails the cast with InvalidCastException. Boo's runtime, by contrast, resolves
			// a .NET array or any indexer.
			return ((UnityScript.Lang.Array)GetProperty(target, name))[UnboxInt32(args[0])];
		}

		/// <summary>Writes target.name[index] = value, the two arguments.</summary>
		public static object SetSlice(object target, string name, object[] args)
		{
			((UnityScript.Lang.Array)GetProperty(target, name))[UnboxInt32(args[0])] = args[1];
			return args[1];
		}

		public static object Invoke(object target, string name, object[] args)
		{
			return InvokeMethod(target.GetType(), target, name, args);
		}

		internal static object InvokeMethod(Type type, object target, string name, object[] args)
		{
			MethodInfo best = null;
			int bestCost = int.MaxValue;
			foreach (MethodInfo method in type.GetMethods(Members))
			{
				if (method.Name != name || method.IsGenericMethodDefinition || (target == null && !method.IsStatic))
					continue;
				int cost = Cost(method.GetParameters(), args);
				if (cost < bestCost)
				{
					best = method;
					bestCost = cost;
				}
			}
			if (best == null)
				throw new MissingMethodException(type.FullName, name);
			ParameterInfo[] parameters = best.GetParameters();
			object[] converted = new object[args.Length];
			for (int i = 0; i < args.Length; i++)
				converted[i] = Coerce(args[i], parameters[i].ParameterType);
			try
			{
				return best.Invoke(target, converted);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		/// <summary>
		/// Only these six operator names are handled here; any other, such as op_Division or
		/// op_LessThan, throws ArgumentException, whereas Boo's runtime also resolves those.
		/// </summary>
		public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
		{
			dynamic a = lhs, b = rhs;
			switch (operatorName)
			{
				case "op_Addition": return a + b;
				case "op_Subtraction": return a - b;
				case "op_Multiply": return a * b;
				case "op_GreaterThan": return a > b;
				case "op_GreaterThanOrEqual": return a >= b;
				case "op_LessThanOrEqual": return a <= b;
			}
			throw new ArgumentException("operator " + operatorName);
		}

		/// <summary>
		/// Numbers of different types compare by value; otherwise a type's own == decides, which
		/// makes a destroyed engine object equal to null.
		/// </summary>
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (IsNumber(lhs) && IsNumber(rhs))
				return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			if (lhs == null || rhs == null)
			{
				object other = lhs ?? rhs;
				if (other == null)
					return true;
				MethodInfo equality = other.GetType().GetMethod("op_Equality", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
				return equality != null && !other.GetType().IsValueType && (bool)equality.Invoke(null, new object[] { other, null });
			}
			try
			{
				return (bool)((dynamic)lhs == (dynamic)rhs);
			}
			catch (RuntimeBinderException)
			{
				return lhs.Equals(rhs);
			}
		}

		/// <summary>A bool as it is; a number is true when not zero, anything else when not null.</summary>
		public static bool ToBool(object value)
		{
			if (value is bool b)
				return b;
			return IsNumber(value) ? Convert.ToDouble(value) != 0 : value != null;
		}

		public static int UnboxInt32(object value)
		{
			return Convert.ToInt32(value);
		}

		public static double UnboxDouble(object value)
		{
			return Convert.ToDouble(value);
		}

		/// <summary>A negative index counts from the end of the array.</summary>
		public static int NormalizeArrayIndex(System.Array array, int index)
		{
			return index < 0 ? index + array.Length : index;
		}

		public static string op_Addition(string lhs, string rhs)
		{
			return lhs + rhs;
		}

		static MemberInfo FindMember(object target, string name)
		{
			Type type = target.GetType();
			MemberInfo member = (MemberInfo)type.GetProperty(name, Members) ?? type.GetField(name, Members);
			for (Type t = type.BaseType; member == null && t != null; t = t.BaseType)
				member = t.GetField(name, Members);
			if (member == null)
				throw new MissingMemberException(type.FullName, name);
			return member;
		}

		static bool IsNumber(object value)
		{
			switch (Type.GetTypeCode(value?.GetType()))
			{
				case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
				case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
				case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
					return true;
			}
			return false;
		}

		// How far each argument is from its parameter: 0 the same type, 1 assignable, 2 an
		// implicit numeric conversion. A count mismatch or an impossible argument rules it out.
		static int Cost(ParameterInfo[] parameters, object[] args)
		{
			// The counts must match exactly, so a params method called with a loose list of
			// arguments is ruled out here, unlike Boo's runtime, which expands params arrays.
			if (parameters.Length != args.Length)
				return int.MaxValue;
			int cost = 0;
			for (int i = 0; i < args.Length; i++)
			{
				Type p = parameters[i].ParameterType;
				object a = args[i];
				if (a == null)
					cost += p.IsValueType ? 1000 : 1;
				else if (a.GetType() == p)
					cost += 0;
				else if (p.IsInstanceOfType(a))
					cost += 1;
				else if (ImplicitNumeric(a.GetType(), p))
					cost += 2;
				else
					return int.MaxValue;
			}
			return cost >= 1000 ? int.MaxValue : cost;
		}

		static readonly Type[] Widening = { typeof(sbyte), typeof(byte), typeof(short), typeof(ushort), typeof(int), typeof(uint), typeof(long), typeof(ulong), typeof(float), typeof(double) };

		static bool ImplicitNumeric(Type from, Type to)
		{
			if (from == typeof(char))
				from = typeof(ushort);
			int f = System.Array.IndexOf(Widening, from), t = System.Array.IndexOf(Widening, to);
			if (f < 0 || t < 0 || t <= f)
				return false;
			bool signedFrom = from == typeof(sbyte) || from == typeof(short) || from == typeof(int) || from == typeof(long);
			bool unsignedTo = to == typeof(byte) || to == typeof(ushort) || to == typeof(uint) || to == typeof(ulong);
			return !(signedFrom && unsignedTo);
		}

		internal static object Coerce(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value))
				return value;
			if (ImplicitNumeric(value.GetType(), type))
				return Convert.ChangeType(value, type);
			throw new InvalidCastException("cannot convert " + value.GetType().Name + " to " + type.Name);
		}
	}
}
