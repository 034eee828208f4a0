/*
 * Identifies a table cell by its text field together with its index path, so that two locations
 * can be compared for equality.
 */
using Foundation;
using System;
using System.Runtime.CompilerServices;

namespace Ralmevik.iOS.DataSources
{
	public partial class TableLocation : IEquatable<TableLocation>
	{
		FormatTextField field;
		NSIndexPath path;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TableLocation()
		{ }

		public FormatTextField Field
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { field = value; } 
		}

		public NSIndexPath Path
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { path = value; } 
		}

		public bool Equals(TableLocation other)
		{
			// The field is compared with ==, and the paths through object.Equals, so two null
			// paths also count as a match.
			return other != null && field == other.field && Equals(path, other.path);
		}
	}
}
