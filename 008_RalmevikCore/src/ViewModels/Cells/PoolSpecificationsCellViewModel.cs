/*
 * Read-only summary of a pool's specifications: four upper-cased headings, each paired with a
 * value passed to the constructor, under a fixed header. Size is the only value the class
 * rewrites; its setter adds the gallons unit.
 */
using Ralmevik.Core.Tools;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class PoolSpecificationsCellViewModel : BaseCellViewModel
    {
        private string _headerText;
        private string _surfaceTitle;
        private string _surfaceText;
        private string _sanitizerTitle;
        private string _sanitizerText;
        private string _poolSpaTypeTitle;
        private string _poolSpaType;
        private string _sizeTitle;
        private string _sizeText;

        public string HeaderText
        {
            get { return _headerText; }
            set { SetProperty(ref _headerText, value); }
        }

        public string SurfaceTitle
        {
            get { return _surfaceTitle; }
            set { SetProperty(ref _surfaceTitle, value); }
        }

        public string SurfaceText
        {
            get { return _surfaceText; }
            set { SetProperty(ref _surfaceText, value); }
        }

        public string SanitizerTitle
        {
            get { return _sanitizerTitle; }
            set { SetProperty(ref _sanitizerTitle, value); }
        }

        public string SanitizerText
        {
            get { return _sanitizerText; }
            set { SetProperty(ref _sanitizerText, value); }
        }

        public string PoolSpaTypeTitle
        {
            get { return _poolSpaTypeTitle; }
            set { SetProperty(ref _poolSpaTypeTitle, value); }
        }

        public string PoolSpaType
        {
            get { return _poolSpaType; }
            set { SetProperty(ref _poolSpaType, value); }
        }

        public string SizeTitle
        {
            get { return _sizeTitle; }
            set { SetProperty(ref _sizeTitle, value); }
        }

        public string SizeText
        {
            get { return _sizeText; }
            // The unit is appended on every assignment, so assigning the current SizeText back
            // would add it twice. For example, "15000" becomes "15000 " followed by the
            // lower-cased Gallons text. A null value leaves just the space and the unit, because
            // string concatenation treats null as empty.
            set { SetProperty(ref _sizeText, value + " " + Strings.Gallons.ToLower()); }
        }

        public PoolSpecificationsCellViewModel(string surfaceText, string sanitizerText, string poolSpaType, string poolVolume)
        {
            HeaderText = Strings.Pool_Specifications;
            // Headings are upper-cased with the current culture; the values are stored as given.
            SurfaceTitle = Strings.Surface.ToUpper();
            SurfaceText = surfaceText;
            SanitizerTitle = Strings.Sanitizer.ToUpper();
            SanitizerText = sanitizerText;
            PoolSpaTypeTitle = Strings.Pool_Spa_Type.ToUpper();
            PoolSpaType = poolSpaType;
            SizeTitle = Strings.Size.ToUpper();
            // poolVolume should carry no unit, since the setter adds one.
            SizeText = poolVolume;
        }
    }
}
