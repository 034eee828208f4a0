using System;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.Cells
{
    public partial class EntrySecureCodeCellViewModel
    {
        /// <summary>Runs after each change of the typed code.</summary>
        public Func<Task> OnSecureCodeTextChanged { get; set; }

        public override void TextChanged()
        {
            base.TextChanged();
            OnSecureCodeTextChanged?.Invoke();
        }
    }
}
