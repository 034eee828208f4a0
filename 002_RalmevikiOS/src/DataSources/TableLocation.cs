using Foundation;
using System;
using System.Runtime.CompilerServices;

namespace Ralmevik.iOS.DataSources
{
	public partial class TableLocation : IEquatable<TableLocation>
	{
		/// <summary>
		/// Pairs a text field with its table index path. Both are set through write-only
		/// properties.
		/// </summary>
		FormatTextField field;
		NSIndexPath path;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TableLocation()
		{ }

		public FormatTextField Field
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { } 
		}

		public NSIndexPath Path
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { } 
		}
	}
}
