/*
 * Registers an empty set of Java package mappings with TypeManager; Lookup maps a Java type name
 * to a .NET Type.
 */
using System;

namespace Java.Interop {
	internal class __TypeRegistrations {
		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (
				new string[]{},
				new Converter <string, Type>[]{});
		}
		static Type Lookup (string[] mappings, string javaType)
		{
			var m = TypeManager.LookupTypeMapping (mappings, javaType);
			if (m == null)
				return null;
			return Type.GetType (m);
		}
	}
}
