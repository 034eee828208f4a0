// Stand-in for MvvmCross.Platforms.Android.Binding.BindingContext (binding contexts of Android
// views, layout inflation that binds the layout's MvxBind attributes), written from the Android
// app's callers.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings;
using MvvmCross.Platforms.Android.Binding;

namespace MvvmCross.Platforms.Android.Binding.BindingContext
{
    /// <summary>Gives the layout inflater a view inflates its layouts with.</summary>
    public interface IMvxLayoutInflaterHolder
    {
        LayoutInflater LayoutInflater { get; }
    }

    public interface IMvxAndroidBindingContext : IMvxBindingContext
    {
        IMvxLayoutInflaterHolder LayoutInflaterHolder { get; set; }

        View BindingInflate(int resourceId, ViewGroup viewGroup);

        View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToParent);
    }

    /// <summary>An owner whose binding context is an Android one (activities, fragments, holders).</summary>
    public interface IMvxAndroidBindingContextOwner : IMvxBindingContextOwner
    {
        new IMvxAndroidBindingContext BindingContext { get; set; }
    }

    /// <summary>
    /// The binding context of an Android view. BindingInflate inflates a layout and binds every
    /// view of it that carries an MvxBind attribute ("Text Name; Click SaveCommand") to this
    /// context's data context.
    /// </summary>
    public class MvxAndroidBindingContext : MvxTaskBasedBindingContext, IMvxAndroidBindingContext
    {
        [ThreadStatic] private static Stack<IMvxAndroidBindingContext> _inflating;

        public MvxAndroidBindingContext(Context droidContext, IMvxLayoutInflaterHolder layoutInflaterHolder, object source = null)
            : base(source)
        {
            DroidContext = droidContext;
            LayoutInflaterHolder = layoutInflaterHolder;
        }

        public Context DroidContext { get; }

        public IMvxLayoutInflaterHolder LayoutInflaterHolder { get; set; }

        /// <summary>The context whose BindingInflate is running on this thread, if any (views made by the inflation take it).</summary>
        public static IMvxAndroidBindingContext Current => _inflating != null && _inflating.Count > 0 ? _inflating.Peek() : null;

        public virtual View BindingInflate(int resourceId, ViewGroup viewGroup)
            => BindingInflate(resourceId, viewGroup, viewGroup != null);

        public virtual View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToParent)
        {
            var inflater = LayoutInflaterHolder?.LayoutInflater
                           ?? (DroidContext != null ? LayoutInflater.From(DroidContext) : null)
                           ?? throw new InvalidOperationException("No layout inflater for BindingInflate");

            var before = new HashSet<View>();
            if (viewGroup != null && attachToParent)
                Collect(viewGroup, before);

            View view;
            (_inflating ??= new Stack<IMvxAndroidBindingContext>()).Push(this);
            try
            {
                view = inflater.Inflate(resourceId, viewGroup, attachToParent);
            }
            finally
            {
                _inflating.Pop();
            }

            var inflated = new List<View>();
            Collect(view, inflated);
            foreach (var child in inflated)
            {
                if (!before.Contains(child))
                    BindView(child);
            }
            return view;
        }

        /// <summary>Makes the bindings the view's MvxBind text describes.</summary>
        protected virtual void BindView(View view)
        {
            var text = view.MvxBind;
            if (string.IsNullOrWhiteSpace(text))
                return;

            IEnumerable<MvxBindingDescription> descriptions;
            try
            {
                descriptions = MvxBindingDescriptionParser.Parse(text);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException)
            {
                MvxBindingLog.Error("bad MvxBind \"{0}\" on {1}: {2}", text, view.GetType().Name, e.Message);
                return;
            }

            foreach (var description in descriptions)
            {
                description.Target = view;
                RegisterBinding(view, new MvxFullBinding(description, MvxBindingServices.TargetBindingFactory));
            }
        }

        private static void Collect(View view, ICollection<View> views)
        {
            if (view == null)
                return;
            views.Add(view);
            if (view is ViewGroup group)
            {
                for (var i = 0; i < group.ChildCount; i++)
                    Collect(group.GetChildAt(i), views);
            }
        }
    }

    public static class MvxAndroidBindingContextOwnerExtensions
    {
        /// <summary>Inflates a layout and binds its MvxBind attributes in the owner's binding context.</summary>
        public static View BindingInflate(this IMvxAndroidBindingContextOwner owner, int resourceId, ViewGroup viewGroup)
            => owner.BindingContext.BindingInflate(resourceId, viewGroup);

        public static View BindingInflate(this IMvxAndroidBindingContextOwner owner, int resourceId, ViewGroup viewGroup, bool attachToParent)
            => owner.BindingContext.BindingInflate(resourceId, viewGroup, attachToParent);
    }
}
