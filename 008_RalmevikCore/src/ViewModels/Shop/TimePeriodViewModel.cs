/*
 * Dropdown view model over strings whose Prepare hands the option list and string unchanged to the
 * base dropdown.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.ViewModels.Dialog;
using System;
using System.Collections.Generic;

namespace Ralmevik.Core.ViewModels.Shop
{
    public class TimePeriodViewModel : BaseDropdownViewModel<string>
    {

        public override void Prepare(Tuple<List<string>, string> parameter)
        {
            base.Prepare(parameter);            
           
        }
    }
}
