/*
 * Turns one home-feed card into bindable row state: title, description, image, an icon picked from
 * the card type, and the texts of up to two calls to action. Both buttons and a tap on the row
 * route to one callback from the creator. The callback receives the chosen call to action and a
 * flag that is true for the primary and false for the secondary. When neither call-to-action text
 * has visible characters, the buttons are hidden and disabled, and the row stops handling
 * selection.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.DTO;
using Ralmevik.DTO.Constants;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class HomeGenericCellViewModel : BaseCellViewModel, IHandleSelection
    {
        private string _iconImage;
        private string _primaryImage;
        private string _title;
        private string _description;
        private string _primaryCtaText;
        private string _secondaryCtaText;
        private bool _buttonsHidden;
        private IMvxAsyncCommand _primaryCtaCommand;
        private IMvxAsyncCommand _secondaryCtaCommand;
        private readonly Card _card;
        private readonly Func<CallToAction, bool, Task> _onCtaClicked;

        public string IconImage
        {
            get => _iconImage;
            set => SetProperty(ref _iconImage, value);
        }

        public string PrimaryImage
        {
            get => _primaryImage;
            set => SetProperty(ref _primaryImage, value);
        }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        public string PrimaryCtaText
        {
            get => _primaryCtaText;
            set => SetProperty(ref _primaryCtaText, value);
        }

        public string SecondaryCtaText
        {
            get => _secondaryCtaText;
            set => SetProperty(ref _secondaryCtaText, value);
        }

        public bool ButtonsHidden
        {
            get => _buttonsHidden;
            set => SetProperty(ref _buttonsHidden, value);
        }

        /// <summary>The icon shows only when the card has one.</summary>
        public bool IconIsVisible => !string.IsNullOrEmpty(IconImage);

        /// <summary>The secondary button shows only when the card has a second call to action.</summary>
        public bool ShowSecondaryCard => !string.IsNullOrWhiteSpace(SecondaryCtaText);

        /// <summary>Both buttons are enabled while the card's buttons are shown.</summary>
        public bool CardButtonEnabled => !ButtonsHidden;

        public IMvxAsyncCommand PrimaryCtaCommand
            => _primaryCtaCommand ??= new MvxAsyncCommand(HandlePrimaryCtaClick);

        public IMvxAsyncCommand SecondaryCtaCommand
            => _secondaryCtaCommand ??= new MvxAsyncCommand(HandleSecondaryCtaClick);

        /// <summary>
        /// Row taps are handled only when there is primary call-to-action text, and a tap then does
        /// exactly what the primary button does.
        /// </summary>
        public bool HandleSelection => !string.IsNullOrWhiteSpace(PrimaryCtaText);
        public Func<Task> OnCellSelected => HandlePrimaryCtaClick;

        public HomeGenericCellViewModel(Card card, Func<CallToAction, bool, Task> onCtaClicked)
        {
            _card = card;
            _onCtaClicked = onCtaClicked;
            Title = card.Title;
            IconImage = GetIconImage(card.CardType);
            Description = card.Description;
            PrimaryImage = card.ImageUrl;
            PrimaryCtaText = card?.PrimaryCta?.CtaText;
            SecondaryCtaText = card?.SecondaryCta?.CtaText;
            // Buttons hide only when both texts are null, empty or whitespace; one usable text
            // keeps the button area shown.
            ButtonsHidden = string.IsNullOrWhiteSpace(PrimaryCtaText) && string.IsNullOrWhiteSpace(SecondaryCtaText);
        }

        /// <summary>
        /// Leaves the card, the callback and every text unset. The base click handlers read the
        /// card and the callback, and they are virtual, so a subclass can supply its own.
        /// </summary>
        protected HomeGenericCellViewModel()
        {
        }

        public virtual Task HandlePrimaryCtaClick()
        {
            return _onCtaClicked.Invoke(_card.PrimaryCta, true);
        }

        protected virtual Task HandleSecondaryCtaClick()
        {
            return _onCtaClicked.Invoke(_card.SecondaryCta, false);
        }

        /// <summary>
        /// Maps the card type to an icon asset name. Info, General and any unlisted type share one
        /// icon, while Reward and Offer each get their own.
        /// </summary>
        private static string GetIconImage(CardType type)
        {
            switch (type)
            {
                case CardType.Info:
                    return "ic_pooltips";
                case CardType.General:
                    return "ic_pooltips";
                case CardType.Reward:
                    return "ic_rewards";
                case CardType.Offer:
                    return "ic_offers";
                default:
                    return "ic_pooltips";
            }
        }
    }
}
