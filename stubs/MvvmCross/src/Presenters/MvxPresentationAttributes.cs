// Stand-in for MvvmCross.Presenters.Attributes (base of the platforms' presentation attributes), written from the project's callers.
using System;

namespace MvvmCross.Presenters.Attributes
{
    public interface IMvxPresentationAttribute
    {
        Type ViewModelType { get; set; }
        Type ViewType { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public abstract class MvxBasePresentationAttribute : Attribute, IMvxPresentationAttribute
    {
        public Type ViewModelType { get; set; }
        public Type ViewType { get; set; }
    }
}
