/*
 * Registers an empty set of Java package mappings with TypeManager. Lookup resolves a Java type
 * name to a .NET Type, or to null when no mapping exists.
 */
using System;

namespace Java.Interop {

	class __TypeRegistrations {

		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (new string[]{
			}, new Converter<string, Type>[]{
			});
		}

		static Type Lookup (string[] mappings, string javaType)
		{
			var type = TypeManager.LookupTypeMapping (mappings, javaType);
			if (type == null)
				return null;
			return Type.GetType (type);
		}
	}
}
