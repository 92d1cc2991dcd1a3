// Stand-in for UnityScript's runtime (UnityScript.Lang), which no registry serves: the late-bound
// helpers that the scripts compiled from UnityScript call.
using System;
using System.Collections;
using System.Reflection;
using Boo.Lang.Runtime;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object value)
		{
			return value == null ? new ArrayList().GetEnumerator() : ((IEnumerable)value).GetEnumerator();
		}

		/// <summary>
		/// UnityScript writes a changed value type back into the collection it walks; every value
		/// walked here is a reference, so there is nothing to write.
		/// </summary>
		public static void Update(IEnumerator enumerator, object value)
		{
		}

		public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
		{
			return RuntimeServices.Invoke(target, name, args);
		}

		public static object GetProperty(object target, string name)
		{
			PropertyInfo property = target.GetType().GetProperty(name);
			return property != null ? property.GetValue(target) : target.GetType().GetField(name).GetValue(target);
		}
	}
}
