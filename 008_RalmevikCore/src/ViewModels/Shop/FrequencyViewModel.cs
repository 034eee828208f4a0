/*
 * Dropdown view model for frequency intervals: Prepare takes the option list and current selection
 * from the tuple and wires item selection to the base ItemSelected.
 */
using System;
using System.Collections.Generic;
using Ralmevik.DTO;
using MvvmCross.Commands;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.DTO.Salesforce;
using Ralmevik.Core.ViewModels.Dialog;
using Ralmevik.Core.Stores;
using MvvmCross.Navigation;

namespace Ralmevik.Core.ViewModels.Shop
{
    public class FrequencyViewModel : BaseDropdownViewModel<FrequencyInterval>
    {
        public override void Prepare(Tuple<List<FrequencyInterval>, FrequencyInterval> parameter)
        {
            // A null parameter throws before any field is set, and the exception is swallowed,
            // leaving the command null.
            try
            {
                _list = parameter.Item1;
                _result = parameter.Item2;
                ItemSelectedCommand = new MvxAsyncCommand<FrequencyInterval>(ItemSelected);
            }
            catch (Exception)
            {
            }
        }
    }
}
