/*
 * Shared base for the list cell view models. It adds a bindable background color, an Index slot
 * set by whoever owns the cell, and two protected helpers over MvvmCross property notification.
 */
using System;
using System.Drawing;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Ralmevik.Core.Tools.Constants;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels.Cells
{
    public abstract class BaseCellViewModel : MvxViewModel
    {
        /// <summary>
        /// Clear unless a subclass passes a color to the protected constructor.
        /// </summary>
        private Color _backgroundColor = Colors.Clear;
        public Color BackgroundColor
        {
            get => _backgroundColor;
            set => SetProperty(ref _backgroundColor, value);
        }
        
        protected BaseCellViewModel()
        {
        }

        protected BaseCellViewModel(Color backgroundColor)
        {
            // Set through the field, so no change notification is raised at construction.
            _backgroundColor = backgroundColor;
        }

        /// <summary>A cell with no content, for a slot that holds none yet.</summary>
        public static BaseCellViewModel Dummy => new EmptyCellViewModel();

        /// <summary>Position of the cell where its owner sorts its cells.</summary>
        public int Index { get; set; }

        /// <summary>
        /// Same as SetProperty, with the property name taken from the calling member; it returns
        /// whether the value changed.
        /// </summary>
        protected bool RaiseAndSetIfChanged<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
            => SetProperty(ref storage, value, propertyName);

        /// <summary>
        /// Raises change notification for the property named by the expression, such as () =&gt;
        /// Title, without setting any value.
        /// </summary>
        protected void MutatePropertyChanged<T>(Expression<Func<T>> property)
            => RaisePropertyChanged(property);
    }
}
