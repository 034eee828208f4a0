/*
 * Customizes the perk redemption detail list. When the questions row's holder is created, its
 * disclaimer text becomes the questions message with the embedded email address colored azure, and
 * other view types come back as the base adapter made them.
 */
using System;
using Android.Runtime;
using Android.Text.Style;
using Android.Text;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross;
using MvvmCross.Plugin.Color.Platforms.Android;

namespace Ralmevik.Droid.Adapters
{
    public class PerkTransactionDetailRecyclerAdapter : PolymorphicRecyclerViewAdapter
    {
        public PerkTransactionDetailRecyclerAdapter()
        {
        }

        public PerkTransactionDetailRecyclerAdapter(IMvxAndroidBindingContext bindingContext)
            : base(bindingContext)
        {

        }

        protected PerkTransactionDetailRecyclerAdapter(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {

        }

        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(Android.Views.ViewGroup parent, int viewType)
        {
            var viewHolder = base.OnCreateViewHolder(parent, viewType);

            if (viewType == Resource.Layout.item_perk_redemption_detail_questions)
            {
                var questionsMessageTextView = viewHolder.ItemView.FindViewById<Android.Widget.TextView>(Resource.Id.disclaimerTextView);

                var text = Ralmevik.Core.Tools.Strings.PerksRewardsQuestionsMessage;
                Android.Text.ISpannable spannable = new Android.Text.SpannableString(text);

                // The message must contain the email text, and only its first occurrence is
                // colored. For example, an email at index 40 that is 20 long gives a span from 40
                // to 60, end exclusive.
                var startIndex = Ralmevik.Core.Tools.Strings.PerksRewardsQuestionsMessage.IndexOf(Ralmevik.Core.Tools.Strings.PerksRewardsEmail);
                var endIndex = startIndex + Ralmevik.Core.Tools.Strings.PerksRewardsEmail.Length;

                // ExclusiveExclusive keeps the color from spreading to text inserted at either
                // edge of the span.
                spannable.SetSpan(new ForegroundColorSpan(Ralmevik.Core.Tools.Constants.Colors.Azure.ToNativeColor()), startIndex, endIndex, SpanTypes.ExclusiveExclusive);
                // TextFormatted keeps the span, which assigning a plain string to Text would drop.
                questionsMessageTextView.TextFormatted = spannable;
            }

            return viewHolder;
        }
    }
}
