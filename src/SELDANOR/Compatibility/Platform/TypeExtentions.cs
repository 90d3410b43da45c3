using System;
using System.Reflection;

namespace SELDANOR.Compatibility.Platform 
{
	/// <summary>
	/// This class provides .NET Reflection helpers to Unity
	/// </summary>
	public static class TypeExtentions
	{
		/// <summary>
		/// Gets whether the specified <see cref="System.Type"/> is generic.
		/// </summary>
		public static bool RS_IsGenericType(this Type type)
		{
			// Forwards straight to Type.IsGenericType. A null receiver throws
			// NullReferenceException.
			return type.IsGenericType;
		}
		
		/// <summary>
		/// Gets an array of <see cref="System.Type"/> objects that represent the type arguments of a generic 
		/// Type or the type parameters of a generic type definition. 
		/// </summary>
		/// <returns>An array of <see cref="System.Type"/> objects that represent the type arguments of a generic 
		/// Type or the type parameters of a generic type definition. 
		/// If the current Type does not represent a generic type, an empty array is returned.</returns>
		public static Type[] RS_GetGenericArguments(this Type type)
		{
			// Forwards straight to GetGenericArguments. For example, List<int> yields int, and an
			// open List<> yields its type parameter.
			return type.GetGenericArguments();
		}
	}
}
