/*
 * Shows either one applied coupon code or a single summary row for a list of perks coupons, each
 * with a Remove action that hands the row's coupon to the owner's remove callback. The two
 * constructors differ in title, color and stored coupon. A code row shows the coupon's Code in
 * MediumPink. The summary row uses PeacockBlue and holds no coupon. SetHasRoundBottom switches a
 * row to a rounded bottom with no separator.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class AppliedPromoCodeCellViewModel : BaseCellViewModel
    {
        private readonly CouponItem _item;
        private readonly Func<CouponItem, Task> _removeCode;
        private IMvxAsyncCommand _removeCommand;

        /// <summary>
        /// Created on first read with no can-execute check, so Remove can always run.
        /// </summary>
        public IMvxAsyncCommand RemoveCommand => _removeCommand ?? (_removeCommand = new MvxAsyncCommand(DoRemoveCode));

        private string _title;
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        private string _removeTitle;
        public string RemoveTitle
        {
            get => _removeTitle;
            set => SetProperty(ref _removeTitle, value);
        }

        private Color _textColor;
        public Color TextColor
        {
            get => _textColor;
            set => SetProperty(ref _textColor, value);
        }

        /// <summary>
        /// Corner radius for the row's bottom: 0 until SetHasRoundBottom sets it to 10.
        /// </summary>
        private int _roundBottom;
        public int RoundBottom
        {
            get => _roundBottom;
            set => SetProperty(ref _roundBottom, value);
        }

        private bool _showSeperator = true;
        public bool ShowSeperator
        {
            get => _showSeperator;
            set => SetProperty(ref _showSeperator, value);
        }

        #region CTOR

        public AppliedPromoCodeCellViewModel(CouponItem item, Func<CouponItem, Task> removePromoCode)
        {
            _item = item;
            _removeCode = removePromoCode;
            RemoveTitle = Strings.Remove;
            Title = item.Code;
            TextColor = Colors.MediumPink;
        }

        /// <summary>
        /// For the summary row _item stays null, so Remove passes null to the callback.
        /// </summary>
        public AppliedPromoCodeCellViewModel(List<CouponItem> perksCoupons, Func<CouponItem, Task> removePromoCode)
        {
            _removeCode = removePromoCode;
            RemoveTitle = Strings.Remove;
            Title = $"${perksCoupons.Count} {Strings.PerksRewards}";
            _item = null;
            TextColor = Colors.PeacockBlue;
        }
        #endregion


        #region Implementation
        private Task DoRemoveCode()
        {
            return _removeCode.Invoke(_item);
        }

        public void SetHasRoundBottom()
        {
            RoundBottom = 10;
            ShowSeperator = false;
        }
        #endregion
    }
}
