/*
 * Holds the texts of a reward-added cell, namely the header, description and expiration, as
 * settable strings. The constructor takes a perk but assigns none of them, so they stay null until
 * set.
 */
using System.Runtime.CompilerServices;

namespace Ralmevik.Core.ViewModels.Cells
{
    using DTO;

    public class RewardAddedCellViewModel : BaseCellViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RewardAddedCellViewModel(Perk perk)
        {
        }

        private string _headerTitle = default(string);

        public string HeaderTitle
        {
            get => _headerTitle;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._headerTitle = value;
        }

        private string _description = default(string);

        public string Description
        {
            get => _description;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._description = value;
        }

        private string _dateExpiration = default(string);

        public string DateExpiration
        {
            get => _dateExpiration;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._dateExpiration = value;
        }

        /// <summary>
        /// Readonly with a default initializer and not assigned in the constructor, so it keeps its
        /// type's default value.
        /// </summary>
        public readonly PerkTransaction Transaction = default(PerkTransaction);
    }
}
