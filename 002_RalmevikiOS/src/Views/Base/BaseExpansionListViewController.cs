/*
 * Base for list screens whose view model can ask for a cell to expand. ApplyBindings pulls the
 * view model's ExpandCellAnimation interaction in through a one-way binding and routes its
 * requests to ExpandCell.
 */
using System;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.ViewModels;
using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Base
{
    public abstract class BaseExpansionListViewController<TViewModel> : BaseListViewController<TViewModel> where TViewModel : BaseListViewModel
    {
        /// <summary>
        /// Write-only binding target; the binding engine stores the interaction in the field below.
        /// </summary>
        public MvvmCross.ViewModels.IMvxInteraction<Ralmevik.Core.Tools.Helpers.ExpandCellArgs> ExpandCellAnimation{set => _expandCellAnimation = value;}

        private MvvmCross.ViewModels.IMvxInteraction<Ralmevik.Core.Tools.Helpers.ExpandCellArgs> _expandCellAnimation;

        protected BaseExpansionListViewController() { }

        protected BaseExpansionListViewController(String nibName) : base(nibName) { }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
        }

        protected override void ApplyBindings()
        {
            // The list's own bindings (rows, refresh) first.
            base.ApplyBindings();

            var bindingSet = this.CreateBindingSet<BaseExpansionListViewController<TViewModel>, TViewModel>();
            bindingSet.Bind(this).For(nameof(ExpandCellAnimation)).To(nameof(ExpandCellAnimation)).OneWay();
            bindingSet.Apply();

            // Subscription happens after Apply because only the binding fills the field; with no
            // interaction, nothing is subscribed.
            if (_expandCellAnimation != null)
                _expandCellAnimation.Requested += ExpandCell;
        }

        protected void ExpandCell(object sender, MvvmCross.Base.MvxValueEventArgs<Ralmevik.Core.Tools.Helpers.ExpandCellArgs> vargs)
        {
           
        }
    }
}
