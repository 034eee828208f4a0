/*
 * Plain-text cell model that adds primary and secondary text and a line-separator flag, and takes
 * part in selection through IHandleSelection.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class PlainTextWithDetailsCellViewModel : PlainTextCellViewModel, IHandleSelection
    {
        private string _primaryText;
        private string _secondaryText;
        private bool _lineSeperatorHidden;

        public PlainTextWithDetailsCellViewModel(string title) : base(title)
        {
        }

        /// <summary>
        /// The setters are public and the getters private, so callers can assign these values but
        /// only this class can read them.
        /// </summary>
        public string PrimaryText { private get; set; }
        public string SecondaryText { private get; set; }
        public bool LineSeperatorHidden { private get; set; }

        /// <summary>
        /// Both have no initializer, so they read false and null. With a null OnCellSelected,
        /// ProductCollectionCellViewModel's ItemSelectedCommand just returns a completed task.
        /// </summary>
        public bool HandleSelection { get; }

        public Func<Task> OnCellSelected { get; }
    }
}
