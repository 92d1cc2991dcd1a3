// Stand-in for Boo's runtime (Boo.Lang), which no registry serves: the Hash type and the late-bound
// calls that the scripts compiled from UnityScript make, done with reflection.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace Boo.Lang
{
	[Serializable]
	public class Hash : Hashtable
	{
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Invoke(object target, string name, object[] args)
		{
			// Picks the first public method with that name and argument count; Boo's runtime also
			// weighs the argument types.
			MethodInfo method = target.GetType().GetMethods().First(candidate => candidate.Name == name && candidate.GetParameters().Length == args.Length);
			ParameterInfo[] parameters = method.GetParameters();
			return method.Invoke(target, args.Select((arg, index) => Coerce(arg, parameters[index].ParameterType)).ToArray());
		}

		public static object GetSlice(object target, string name, object[] args)
		{
			return target is IDictionary dictionary ? dictionary[args[0]] : ((IList)target)[Convert.ToInt32(args[0])];
		}

		public static void SetSlice(object target, string name, object[] args)
		{
			((IDictionary)target)[args[0]] = args[1];
		}

		public static void SetProperty(object target, string name, object value)
		{
			PropertyInfo property = target.GetType().GetProperty(name);
			if (property != null)
			{
				property.SetValue(target, value);
			}
			else
			{
				target.GetType().GetField(name).SetValue(target, value);
			}
		}

		public static object InvokeBinaryOperator(string operatorName, object left, object right)
		{
			double leftValue = Convert.ToDouble(left);
			double rightValue = Convert.ToDouble(right);
			// Every operator other than op_GreaterThan is computed as greater-or-equal here,
			// whereas Boo's runtime dispatches each operator by name.
			return operatorName == "op_GreaterThan" ? leftValue > rightValue : leftValue >= rightValue;
		}

		public static bool ToBool(object value)
		{
			if (value == null)
			{
				return false;
			}
			if (value is bool flag)
			{
				return flag;
			}
			if (value is string text)
			{
				return text.Length > 0;
			}
			return !(value is IConvertible number) || Convert.ToDouble(number) != 0;
		}

		public static bool EqualityOperator(object left, object right)
		{
			return Equals(left, right);
		}

		public static object Coerce(object value, Type type)
		{
			return value == null || type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);
		}
	}
}
