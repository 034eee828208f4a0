using System.Runtime.CompilerServices;
using Foundation;
using MvvmCross.Platforms.Ios.Binding.Views;
using UIKit;
using Ralmevik.Core.Tools.Enums;
using MvvmCross.ViewModels;
using Ralmevik.Core.Tools.Helpers;
using MvvmCross.Commands;
using MvvmCross.Base;

namespace Ralmevik.iOS.DataSources
{
	public class PolymorphicTableViewSource : MvxTableViewSource
	{
		private IMvxInteraction<ReloadRowsArgs> _reloadRequest;

		/// <summary>
		/// Swaps the handler when the interaction changes, so an old interaction can no longer
		/// trigger reloads.
		/// </summary>
		public IMvxInteraction<ReloadRowsArgs> ReloadRequest
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (_reloadRequest != null)
					_reloadRequest.Requested -= ReloadCells;
				_reloadRequest = value;
				if (_reloadRequest != null)
					_reloadRequest.Requested += ReloadCells;
			}

		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReloadCells(object sender, MvxValueEventArgs<ReloadRowsArgs> e)
        {
            // Reloads the whole table, whatever rows the arguments name.
            this.TableView.ReloadData();
		}
	}
}
