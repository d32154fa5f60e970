// Replacement of UnityScript's late-bound helpers (UnityScript.Lang.UnityRuntimeServices and
// UnityBuiltins), written from the calls the game's scripts make.
using System;
using Boo.Lang.Runtime;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		/// <summary>Calls a method by name; a Type as target calls its static method.</summary>
		public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
		{
			if (target is Type type)
				return RuntimeServices.InvokeMethod(type, null, name, args);
			return RuntimeServices.Invoke(target, name, args);
		}

		/// <summary>
		/// Writes each changed value back into the member it was read from, innermost first. A
		/// reference needs no write-back, and the chain above it is then already up to date.
		/// </summary>
		public static void PropagateValueTypeChanges(ValueTypeChange[] changes)
		{
			foreach (ValueTypeChange change in changes)
			{
				if (!change.Propagate())
					break;
			}
		}

		public abstract class ValueTypeChange
		{
			public readonly object Target;
			public readonly object Value;

			protected ValueTypeChange(object target, object value)
			{
				Target = target;
				Value = value;
			}

			internal abstract bool Propagate();
		}

		public class MemberValueTypeChange : ValueTypeChange
		{
			public readonly string Member;

			public MemberValueTypeChange(object target, string member, object value) : base(target, value)
			{
				Member = member;
			}

			internal override bool Propagate()
			{
				if (Value == null || !Value.GetType().IsValueType)
					return false;
				RuntimeServices.SetProperty(Target, Member, Value);
				return true;
			}
		}
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value)
		{
			return int.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
		}

		public static int parseInt(float value)
		{
			return (int)value;
		}
	}
}
