/*
 * Walks up a type's base classes to the first closed form of the given open generic type and
 * returns its first type argument. The starting type itself is never tested, and no match throws.
 */
using System;

namespace Ralmevik.Core.Tools.Extensions
{
	public static class TypeExtensions
	{
		public static Type GetBaseTypeGenericTypeParameter(this Type fromGenericType, Type genericType)
		{
			while (fromGenericType.BaseType != null)
			{
				fromGenericType = fromGenericType.BaseType;
				if (fromGenericType.IsGenericType && fromGenericType.GetGenericTypeDefinition() == genericType)
				{
					return fromGenericType.GetGenericArguments()[0];
				}
			}
			throw new InvalidOperationException("Base type was not found");
		}
	}
}
