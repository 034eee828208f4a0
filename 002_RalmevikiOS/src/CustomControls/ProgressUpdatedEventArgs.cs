/*
 * Event arguments that carry a single progress value, given as a double to the constructor.
 */
using System;
using System.Runtime.CompilerServices;

namespace Ralmevik.iOS.CustomControls
{
	public class ProgressUpdatedEventArgs : EventArgs
	{
		double progress;
		public double Progress
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
            { }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProgressUpdatedEventArgs(double progress)
		{ }
	}
}
