/*
 * Turns an onboarding page description into bindable values: a top image, top text, optional bold
 * text and up to six bullet image-and-text pairs, with visibility flags for bullets four to six.
 * The constructor always copies the first three bullets, then branches on the list's length to
 * fill and show later slots. Any slot it does not cover stays null and hidden. The three types at
 * the end carry no data and add nothing to their base class except a distinct type.
 */
using Ralmevik.Core.Models;
using System.Collections.Generic;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// Every property notifies through SetProperty, so code that reassigns one later updates its
    /// bound view; nothing in this class changes them after the constructor.
    /// </summary>
    public class OnboardingHomeCellViewModel : BaseCellViewModel
    {
        private string _topImage;
        public string TopImage
        {
            get => _topImage;
            set => SetProperty(ref _topImage, value);
        }

        private string _topText;
        public string TopText
        {
            get => _topText;
            set => SetProperty(ref _topText, value);
        }

        private string _firstBullet;
        public string FirstBullet
        {
            get => _firstBullet;
            set => SetProperty(ref _firstBullet, value);
        }

        private string _secondBullet;
        public string SecondBullet
        {
            get => _secondBullet;
            set => SetProperty(ref _secondBullet, value);
        }

        private string _thirdBullet;
        public string ThirdBullet
        {
            get => _thirdBullet;
            set => SetProperty(ref _thirdBullet, value);
        }

        private string _firstBulletText;
        public string FirstBulletText
        {
            get => _firstBulletText;
            set => SetProperty(ref _firstBulletText, value);
        }

        private string _secondBulletText;
        public string SecondBulletText
        {
            get => _secondBulletText;
            set => SetProperty(ref _secondBulletText, value);
        }

        private string _thirdBulletText;
        public string ThirdBulletText
        {
            get => _thirdBulletText;
            set => SetProperty(ref _thirdBulletText, value);
        }

        private string _fourthBullet;
        public string FourthBullet
        {
            get => _fourthBullet;
            set => SetProperty(ref _fourthBullet, value);
        }

        private string _fourthBulletText;
        public string FourthBulletText
        {
            get => _fourthBulletText;
            set => SetProperty(ref _fourthBulletText, value);
        }

        private string _fifthBullet;
        public string FifthBullet
        {
            get => _fifthBullet;
            set => SetProperty(ref _fifthBullet, value);
        }

        private string _fifthBulletText;
        public string FifthBulletText
        {
            get => _fifthBulletText;
            set => SetProperty(ref _fifthBulletText, value);
        }

        private string _sixthBullet;
        public string SixthBullet
        {
            get => _sixthBullet;
            set => SetProperty(ref _sixthBullet, value);
        }

        private string _sixthBulletText;
        public string SixthBulletText
        {
            get => _sixthBulletText;
            set => SetProperty(ref _sixthBulletText, value);
        }

        private string _topBoldText;
        public string TopBoldText
        {
            get => _topBoldText;
            set => SetProperty(ref _topBoldText, value);
        }

        /// <summary>
        /// Bullets one to three have no matching flag because the constructor always fills them;
        /// only slots four to six can be hidden.
        /// </summary>
        private bool _showBulletFour;
        public bool ShowBulletFour
        {
            get => _showBulletFour;
            set => SetProperty(ref _showBulletFour, value);
        }

        private bool _showBulletFive;
        public bool ShowBulletFive
        {
            get => _showBulletFive;
            set => SetProperty(ref _showBulletFive, value);
        }

        private bool _showBulletSix;
        public bool ShowBulletSix
        {
            get => _showBulletSix;
            set => SetProperty(ref _showBulletSix, value);
        }

        /// <summary>
        /// bullets needs at least three entries or indexing throws; exactly four shows bullet four;
        /// five shows bullet five; six or more shows bullet six.
        /// </summary>
        public OnboardingHomeCellViewModel(string topImage, string topText, List<OnboardingBullet> bullets, string topBoldText = null)
        {
            TopImage = topImage;
            TopText = topText;

            // A null list, or a null entry among the first three, throws NullReferenceException
            // here, before any optional slot is looked at.
            FirstBullet = bullets[0].Image;
            SecondBullet = bullets[1].Image;
            ThirdBullet = bullets[2].Image;
            FirstBulletText = bullets[0].Text;
            SecondBulletText = bullets[1].Text;
            ThirdBulletText = bullets[2].Text;
            // Stays null when the caller omits the argument.
            TopBoldText = topBoldText;

            // Reaching this point takes at least three entries, so this branch means exactly
            // three: all optional flags are cleared and slots four to six stay null.
            if (bullets.Count < 4)
            {
                ShowBulletFour = false;
                ShowBulletFive = false;
                ShowBulletSix = false;
            }
            else if (bullets.Count == 4)
            {
                ShowBulletFour = true;
                FourthBullet = bullets[3].Image;
                FourthBulletText = bullets[3].Text;
                ShowBulletFive = false;
                ShowBulletSix = false;
            }
            else
            {
                // Five or more entries: slots four and five are always filled and shown, and
                // anything past the sixth entry is ignored, so a list of eight shows six bullets.
                ShowBulletFour = true;
                FourthBullet = bullets[3].Image;
                FourthBulletText = bullets[3].Text;
                ShowBulletFive = true;
                FifthBullet = bullets[4].Image;
                FifthBulletText = bullets[4].Text;
                // The flag and the sixth slot share the same test, so the flag is never raised for
                // a slot left unassigned.
                ShowBulletSix = bullets.Count >= 6;
                if (bullets.Count >= 6)
                {
                    SixthBullet = bullets[5].Image;
                    SixthBulletText = bullets[5].Text;
                }
            }
        }
    }

    /// <summary>
    /// Data-free onboarding cell; everything it has comes from BaseCellViewModel.
    /// </summary>
    public class OnboardingMaintenanceRemindersCellViewModel : BaseCellViewModel
    {
        public OnboardingMaintenanceRemindersCellViewModel() : base()
        {

        }
    }

    /// <summary>
    /// Another data-free onboarding cell with an empty constructor.
    /// </summary>
    public class OnboardingRewardsAndDealsCellViewModel : BaseCellViewModel
    {
        public OnboardingRewardsAndDealsCellViewModel() : base()
        {

        }
    }

    /// <summary>
    /// Data-free as well; only its type sets it apart.
    /// </summary>
    public class OnboardingShoppingCartCellViewModel : BaseCellViewModel
    {
        public OnboardingShoppingCartCellViewModel() : base()
        {

        }
    }
}
