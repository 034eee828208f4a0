/*
 * A container that inflates a fixed layout of chemical summary rows and fills them from a list of
 * models. Initialize collects, in layout order, every direct child of the chemicals container that
 * is a HomeWaterTestSummaryView. Assigning WaterTestingModels then gives model i to row i, shows
 * those rows and hides the rest.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Droid.Tools;
using Ralmevik.Shared;
using MvvmCross;

namespace Ralmevik.Droid.CustomViews
{
    public class HomeWaterTestSummaryListView : LinearLayout
    {
        // VARIABLES
        List<HomeWaterTestSummaryView> _graphViews;
        List<WaterTestSummaryChemicalModel> _waterTestingModels;

        // PROPERTIES
        public List<WaterTestSummaryChemicalModel> WaterTestingModels
        {
            get => _waterTestingModels;
            set
            {
                _waterTestingModels = value;
                SetGraphModels();
            }
        }

        public HomeWaterTestSummaryListView(Context context) : base(context)
        {
            Initialize();
        }

        public HomeWaterTestSummaryListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public HomeWaterTestSummaryListView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        #region LifeCycle

        void Initialize()
        {
            // Inflating with this as root attaches the layout to this view and returns this view
            // itself.
            LinearLayout layout = (LinearLayout)LayoutInflater.FromContext(Context).Inflate(Resource.Layout.home_water_test_viewers_list, this);

            LinearLayout chemicalsListContainer = layout.FindViewById<LinearLayout>(Resource.Id.chemicalsListContainer);
            _graphViews = new List<HomeWaterTestSummaryView>();
            for (int i = 0; i < chemicalsListContainer.ChildCount; i++)
            {
                var view = chemicalsListContainer.GetChildAt(i);
                // Children of other types are skipped, so row indexes follow only the summary
                // views' order in the layout.
                if (view is HomeWaterTestSummaryView)
                {
                    _graphViews.Add((HomeWaterTestSummaryView)view);
                }
            }
        }
        #endregion

        #region Setters

        void SetGraphModels()
        {
            // A null or empty list leaves every row as it was, so previously shown data stays on
            // screen.
            if (WaterTestingModels?.Any() == true)
            {
                for (var i = 0; i < WaterTestingModels.Count; i++)
                {
                    _graphViews[i].WaterTestingModel = WaterTestingModels[i];
                    _graphViews[i].Visibility = ViewStates.Visible;
                }
                // Example: with five rows and three models, rows 0 to 2 are shown and rows 3 and 4
                // are set to Gone.
                for (var i = WaterTestingModels.Count; i < _graphViews.Count; i++)
                {
                    _graphViews[i].Visibility = ViewStates.Gone;
                }
            }
        }
        #endregion
    }
}
