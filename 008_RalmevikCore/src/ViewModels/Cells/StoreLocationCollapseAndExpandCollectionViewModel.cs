/*
 * A collapsible group of Store rows. It passes its expanded state, its view-state command and its
 * background color straight to the base, and adds only a Parent link to a product search view
 * model.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.ViewModels.Shop;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using Ralmevik.Core.Tools.Enums;
using MonkeyCache.FileStore;
using Ralmevik.SAL;
using Microsoft.Maui.Devices.Sensors;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class StoreLocationCollapseAndExpandCollectionViewModel : BaseCollapseAndExpandCollectionViewModel<DTO.Salesforce.Store>
    {
        private BaseProductSearchViewModel _parent;

        public StoreLocationCollapseAndExpandCollectionViewModel(bool expanded, IMvxAsyncCommand<BaseCellViewModel> setViewStateTask, System.Drawing.Color backgroundColor)
            : base(expanded, setViewStateTask, backgroundColor)
        {
        }

        /// <summary>
        /// The constructor leaves Parent null; callers set it.
        /// </summary>
        public BaseProductSearchViewModel Parent { get => _parent; set => SetProperty(ref _parent, value); }
    }
}
