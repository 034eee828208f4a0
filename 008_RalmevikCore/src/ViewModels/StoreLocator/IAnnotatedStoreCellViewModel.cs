/*
 * Store cell exposing an async command for when its annotation is selected.
 */
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.StoreLocator
{
    public interface IAnnotatedStoreCellViewModel
    {
        IMvxAsyncCommand AnnotationSelected { get; }
    }
}
