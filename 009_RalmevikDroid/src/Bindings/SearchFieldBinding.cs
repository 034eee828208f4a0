/*
 * Two-way "SearchText" binding for SearchField. View-model values are written into SearchText, and
 * the view's SearchTextPropertyChanged event pushes edits back through FireValueChanged. The
 * _subscribed flag pairs the event subscription with its removal in Dispose.
 */
using Android.Views;
using Ralmevik.Droid.CustomViews;
using MvvmCross.Platforms.Android.Binding.Target;

namespace Ralmevik.Droid.Bindings
{
    public class SearchFieldBinding : MvxAndroidTargetBinding<SearchField, string>
    {
        /// <summary>
        /// Set only when SubscribeToEvents actually attaches the handler, so Dispose detaches only
        /// what was attached.
        /// </summary>
        private bool _subscribed;

        public SearchFieldBinding(SearchField target) : base(target)
        {
        }

        /// <summary>
        /// Two-way by default, so layouts need not state a mode to get edits flowing back.
        /// </summary>
        public override MvvmCross.Binding.MvxBindingMode DefaultMode => MvvmCross.Binding.MvxBindingMode.TwoWay;

        public static void Register(MvvmCross.Binding.Bindings.Target.Construction.IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<SearchField>("SearchText", (v) => new SearchFieldBinding(v));
        }

        protected override void SetValueImpl(SearchField target, string value)
        {
            if (target == null)
                return;

            target.SearchText = value;
        }

        public override void SubscribeToEvents()
        {
            var view = Target;
            // Target can be null, and in that case no handler is attached and _subscribed stays
            // false.
            if (view == null)
                return;

            _subscribed = true;

            view.SearchTextPropertyChanged += OnSearchTextPropertyChanged;
        }

        private void OnSearchTextPropertyChanged()
        {
            var view = Target;
            if (view == null)
                return;

            // Reads the current text instead of taking it from event arguments, because the event
            // carries none.
            FireValueChanged(view.SearchText);
        }

        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);

            // Unsubscribing only on explicit disposal keeps the binding from holding the view's
            // event after it is released.
            if (isDisposing)
            {
                var view = Target;
                if (view != null && _subscribed)
                {
                    view.SearchTextPropertyChanged -= OnSearchTextPropertyChanged;
                    _subscribed = false;
                }
            }
        }
    }
}
