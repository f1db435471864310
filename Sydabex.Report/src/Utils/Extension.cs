/*
 * Builds a DataTable with one column per public instance property of T and one row per non-null
 * item. Column types are unwrapped from Nullable<T>, because DataTable columns cannot be declared
 * with a Nullable<T> type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace Sydabex.Report.Utils
{
	public static class Extension
	{
		public static DataTable ToDataTable<T>(this ICollection<T> items)
		{
			// A null collection yields an empty table with no columns instead of an exception.
			if (items == null)
				return new DataTable();

			var tb = new DataTable(typeof(T).Name);
			var props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);

			foreach (var prop in props)
			{
				var t = GetCoreType(prop.PropertyType);
				tb.Columns.Add(prop.Name, t);
			}

			foreach (var item in items)
			{
				if (item == null)
					continue;

				var values = new object[props.Length];

				for (var i = 0; i < props.Length; i++)
					values[i] = props[i].GetValue(item, null);

				tb.Rows.Add(values);
			}

			return tb;
		}

		private static bool IsNullable(Type t)
		{
			return !t.IsValueType || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>));
		}

		private static Type GetCoreType(Type t)
		{
			// Examples: int? becomes int; string stays string; int stays int, because IsNullable
			// is false for non-nullable value types.
			return t != null && IsNullable(t) ? t.IsValueType ? Nullable.GetUnderlyingType(t) : t : t;
		}
	}
}
