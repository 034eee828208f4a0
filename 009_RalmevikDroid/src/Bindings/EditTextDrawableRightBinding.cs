/*
 * Binds a drawable resource name, registered under "DrawableRight", to the end-side compound
 * drawable of an EditText.
 */
using Android.Graphics.Drawables;
using Android.Widget;
using AndroidX.Core.Content;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platforms.Android.Binding.Target;
using Plugin.CurrentActivity;

namespace Ralmevik.Droid.Bindings
{
    public class EditTextDrawableRightBinding : MvxAndroidTargetBinding<EditText, string>
    {
        public EditTextDrawableRightBinding(EditText target) : base(target)
        {
        }

        public static new void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<EditText>("DrawableRight", editText => new EditTextDrawableRightBinding(editText));
        }

        protected override void SetValueImpl(EditText target, string value)
        {
            // Looks the name up among the app's drawable resources; 0 means no resource has that
            // name.
            var identifier = AndroidGlobals.ApplicationContext.Resources.GetIdentifier(value, "drawable", AndroidGlobals.ApplicationContext.PackageName);
            Drawable drawable = null;

            if (identifier == 0)
            {
                MvxBindingLog.Warning("Value '{0}' was not a known drawable name", value);
                // An unknown name clears all four compound drawables, so no stale icon stays
                // visible.
                target.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, null, null, null);
            }
            else
            {
                // The drawable is loaded with the current activity as its context.
                drawable = ContextCompat.GetDrawable(CrossCurrentActivity.Current.Activity, identifier);
            }


            // Relative placement puts the drawable on the end side, which is the right side in
            // left-to-right layouts.
            target.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, null, drawable, null);
        }

        protected override bool ShouldSkipSetValueForViewSpecificReasons(EditText target, string value)
        {
            // A null or empty name skips the update and leaves the previous drawable in place.
            return string.IsNullOrEmpty(value);
        }
    }
}
