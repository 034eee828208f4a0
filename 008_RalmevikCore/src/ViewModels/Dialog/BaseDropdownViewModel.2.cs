namespace Ralmevik.Core.ViewModels.Dialog
{
    /// <summary>
    /// Dropdown whose input is the list of options paired with the value that starts selected.
    /// </summary>
    public abstract class BaseDropdownViewModel<TModel> : BaseDropdownViewModel<Tuple<List<TModel>, TModel>, TModel>
    {
        protected TModel _selectedValue;
    }
}
