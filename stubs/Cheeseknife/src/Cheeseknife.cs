// Stand-in for Cheeseknife (view injection: [InjectView(id)] fields and properties filled from
// an activity's or a view's views), written from the Android app's callers. The app calls
// Cheeseknife.Inject / [InjectView] from files in Ralmevik.Droid.* both with and without
// `using Cheeseknife;`, the way a library copied into the app's own namespace is used, so the
// class and the attribute stand in Ralmevik.Droid and the namespace Cheeseknife exists beside.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Views;

namespace Ralmevik.Droid
{
    /// <summary>Marks a field or property to be set to the view with this id.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class InjectViewAttribute : Attribute
    {
        public InjectViewAttribute(int value)
        {
            Value = value;
        }

        /// <summary>The view id.</summary>
        public int Value { get; }
    }

    public static class Cheeseknife
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Sets the activity's [InjectView] members from its content views.</summary>
        public static void Inject(Activity parent)
        {
            if (parent == null)
                return;
            Inject(parent, parent.FindViewById);
        }

        /// <summary>Sets the target's [InjectView] members from the views under view.</summary>
        public static void Inject(object parent, View view)
        {
            if (parent == null || view == null)
                return;
            Inject(parent, view.FindViewById);
        }

        /// <summary>Clears the target's [InjectView] members.</summary>
        public static void Reset(object target)
        {
            if (target == null)
                return;
            foreach (var (member, _) in InjectedMembers(target.GetType()))
                SetValue(target, member, null);
        }

        private static void Inject(object target, Func<int, View> find)
        {
            foreach (var (member, id) in InjectedMembers(target.GetType()))
            {
                var view = find(id);
                if (view == null)
                    continue;
                var memberType = member is FieldInfo field ? field.FieldType : ((PropertyInfo)member).PropertyType;
                if (!memberType.IsInstanceOfType(view))
                {
                    Console.Error.WriteLine($"[Cheeseknife] view {id} is a {view.GetType().Name}, not the {memberType.Name} {target.GetType().Name}.{member.Name} takes");
                    continue;
                }
                SetValue(target, member, view);
            }
        }

        /// <summary>The type's [InjectView] fields and writable properties, base classes' included.</summary>
        private static IEnumerable<(MemberInfo Member, int Id)> InjectedMembers(Type type)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                var members = t.GetFields(Members | BindingFlags.DeclaredOnly).Cast<MemberInfo>()
                    .Concat(t.GetProperties(Members | BindingFlags.DeclaredOnly).Where(p => p.CanWrite));
                foreach (var member in members)
                {
                    var attribute = member.GetCustomAttribute<InjectViewAttribute>();
                    if (attribute != null)
                        yield return (member, attribute.Value);
                }
            }
        }

        private static void SetValue(object target, MemberInfo member, object value)
        {
            if (member is FieldInfo field)
                field.SetValue(target, value);
            else
                ((PropertyInfo)member).SetValue(target, value);
        }
    }
}

namespace Cheeseknife
{
    /// <summary>Keeps the namespace the app imports.</summary>
    internal static class NamespaceDoc
    {
    }
}
