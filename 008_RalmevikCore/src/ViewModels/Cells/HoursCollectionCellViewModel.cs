/*
 * Builds the store-hours list. The days text is split on '*' into entries, and each entry is split
 * into a day and a time. Each pair becomes an hours row in the inherited list items, under the
 * store-hours title.
 */
using System.Collections.Generic;
using System.Linq;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.DTO;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class HoursCollectionCellViewModel : StoreCollectionCellViewModelBase
    {
        private readonly string _days;

        public HoursCollectionCellViewModel(string days)
        {
            Title = Strings.Store_Hours;
            _days = days;
            InitListItems();
        }

        private void InitListItems()
        {
            // "Monday: 8-5 * Tuesday: 9-5" gives two trimmed entries, "Monday: 8-5" and "Tuesday:
            // 9-5".
            var tempList = _days.Split('*').Select(i => i.Trim()).ToList();
            var resultList = new List<(string, string)>();
            foreach (var item in tempList)
            {
                // The text before the first ':' is the day and everything after it is the time.
                // "Monday: 8:00-5:00" yields "8:00-5:00". An entry with no ':' throws.
                var resultItem = item.Split(new[] { ':' }, 2).Select(i => i.Trim()).ToList();
                resultList.Add((resultItem[0], resultItem[1]));
            }

            // Rows keep the order in which their entries appear in the text.
            ListItems = resultList.Select(x => new HoursViewModel(new Hours
            {
                Day = x.Item1,
                Time = x.Item2
            })).Cast<BaseCellViewModel>().ToObservableCollection();
        }
    }
}
