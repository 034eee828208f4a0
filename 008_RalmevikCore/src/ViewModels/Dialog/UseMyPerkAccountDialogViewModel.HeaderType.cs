namespace Ralmevik.Core.ViewModels.Dialog
{
    public partial class UseMyPerkAccountDialogViewModel
    {
        /// <summary>
        /// Which fixed script the dialog shows (1: an old perks account, 2: an old perks-plus
        /// account); 0, as nothing sets it otherwise, keeps the texts the view model gives.
        /// </summary>
        public int HeaderType { get; set; }
    }
}
