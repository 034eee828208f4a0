/*
 * A UITableView that can report a capped intrinsic height, so Auto Layout grows it with its rows
 * up to ContentSizeMax and it scrolls beyond that. It also passes ItemsSource through to an
 * MvvmCross table source.
 */
using System;
using Foundation;
using UIKit;
using CoreGraphics;

namespace Ralmevik.iOS.CustomControls
{
    [Register ("DynamicHeightTableView")]
	public  class DynamicHeightTableView : UITableView
    {
        public DynamicHeightTableView(NSCoder coder) : base(coder)
        {            
        }

        public DynamicHeightTableView(CGRect frame) : base(frame)
        {
        }

        protected DynamicHeightTableView(NSObjectFlag t) : base(t)
        {
        }

        protected internal DynamicHeightTableView(IntPtr handle) : base(handle)
        {
        }

        public override void AwakeFromNib()
        {
            
        }

        public override void ReloadData()
        {
            base.ReloadData();
        }

        /// <summary>What shows the tooltips of the list's rows.</summary>
        public ITooltipService TooltipService { get; set; }

        private nfloat? _contentSizeMax;

        /// <summary>The most height the list asks for once set; a longer list scrolls.</summary>
        public nfloat ContentSizeMax
        {
            // Reads as nfloat.MaxValue while unset. Setting it invalidates the intrinsic size so
            // layout picks up the new cap.
            get => _contentSizeMax ?? nfloat.MaxValue;
            set
            {
                _contentSizeMax = value;
                InvalidateIntrinsicContentSize();
            }
        }

        /// <summary>
        /// With a cap of 400, content 600 points tall reports 400 and content 250 points tall
        /// reports 250. With no cap, the base UITableView size is used.
        /// </summary>
        public override CGSize IntrinsicContentSize => _contentSizeMax.HasValue
            ? new CGSize(ContentSize.Width, (nfloat)Math.Min(ContentSize.Height, _contentSizeMax.Value))
            : base.IntrinsicContentSize;

        /// <summary>The rows, handed to the list's source.</summary>
        public System.Collections.IEnumerable ItemsSource
        {
            // Works only when Source is an MvxTableViewSource. Otherwise the getter returns null
            // and the setter ignores the value.
            get => (Source as MvvmCross.Platforms.Ios.Binding.Views.MvxTableViewSource)?.ItemsSource;
            set
            {
                if (Source is MvvmCross.Platforms.Ios.Binding.Views.MvxTableViewSource source)
                    source.ItemsSource = value;
            }
        }
    }
}
