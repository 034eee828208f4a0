/*
 * Row for one pool profile in a list. The constructor copies the profile's name, formats its
 * street and city lines, and picks an icon by pool type. Selecting the row opens
 * EditPoolProfileViewModel with the profile's Id, which is why the profile and the navigation
 * service are kept. The constructor leaves IsDefault false, and it changes only if the creator
 * sets it, while DefaultPoolText is always filled.
 */
using System.Threading.Tasks;

using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.ViewModels.MyPool;
using MvvmCross.Navigation;
using Ralmevik.DTO;
using Constants = Ralmevik.DTO.Constants;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class PoolProfileListCellViewModel : BaseCellViewModel, IHandleSelection
    {
        private readonly IMvxNavigationService _navigationService;
        private readonly PoolProfile _poolProfile;

        private bool _isDefault;
        private string _defaultPoolText;
        private string _poolProfileName;
        private string _poolAddress;
        private string _poolCityStateZip;
        private string _poolImage;

        public bool ShouldNavigate => true;

        public bool IsDefault
        {
            get { return _isDefault; }
            set { SetProperty(ref _isDefault, value); }
        }

        public string DefaultPoolText
        {
            get { return _defaultPoolText; }
            set { SetProperty(ref _defaultPoolText, value); }
        }

        public string PoolProfileName
        {
            get { return _poolProfileName; }
            set { SetProperty(ref _poolProfileName, value); }
        }

        public string PoolAddress
        {
            get { return _poolAddress; }
            set { SetProperty(ref _poolAddress, value); }
        }

        public string PoolCityStateZip
        {
            get { return _poolCityStateZip; }
            set { SetProperty(ref _poolCityStateZip, value); }
        }

        public string PoolImage
        {
            get { return _poolImage; }
            set { SetProperty(ref _poolImage, value); }
        }

        public bool HandleSelection => true;

        /// <summary>
        /// Each read returns a delegate bound to OnSelected, so the row always navigates for the
        /// profile it was built with.
        /// </summary>
        public System.Func<Task> OnCellSelected => OnSelected;

        /// <summary>
        /// poolProfile must be non-null, since its members are read directly.
        /// </summary>
        public PoolProfileListCellViewModel(PoolProfile poolProfile, IMvxNavigationService navigationService)
        {
            _navigationService = navigationService;
            _poolProfile = poolProfile;
            PoolProfileName = _poolProfile.PoolName;
            PoolAddress = _poolProfile.PoolAddress.GetFullStreet();
            PoolCityStateZip = _poolProfile.PoolAddress.GetCityStateZip();
            // PoolOnly gives ic_poolprofile and SpaOnly gives ic_spaonly; any other type,
            // PoolAndSpa included, gives ic_poolspa.
            PoolImage = _poolProfile.PoolType == Constants.PoolType.PoolOnly ? "ic_poolprofile" : _poolProfile.PoolType == Constants.PoolType.SpaOnly ? "ic_spaonly" : "ic_poolspa";
            DefaultPoolText = Strings.Default_Pool;
        }

        private Task OnSelected()
        {
            // The profile's Id is the string parameter handed to the edit screen.
            return _navigationService.Navigate<string>(typeof(EditPoolProfileViewModel), _poolProfile.Id);
        }
    }
}
