/*
 * Turns a list of reported problem strings and a date into one row's display text. The problems
 * are joined one per line in black; when the list is null or empty, a single no-problems message
 * is shown in the IdealGreen color.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class ReportedProblemsCellViewModel : BaseCellViewModel
    {
        /// <summary>
        /// Number of lines in Problems: the list count, or 1 for the lone no-problems message. It
        /// is set only in the constructor.
        /// </summary>
        public readonly int ProblemCount;

        #region Properties
        private Color _textColor;
        public Color TextColor
        {
            get { return _textColor; }
            set { SetProperty(ref _textColor, value); }
        }

        private string _problems;
        public string Problems
        {
            get { return _problems; }
            set { SetProperty(ref _problems, value); }
        }

        private string _date;
        public string Date
        {
            get { return _date; }
            set { SetProperty(ref _date, value); }
        }

        #endregion

        #region Constructor


        public ReportedProblemsCellViewModel(List<string> problems, string date)
        {
            Date = date;
            if (problems != null && problems.Any())
            {
                TextColor = Colors.Black;
                Problems = string.Join(Environment.NewLine, problems);
                ProblemCount = problems.Count;
            }
            else
            {

                Problems = Strings.NoReportedProblems;
                TextColor = Colors.IdealGreen;
                ProblemCount = 1;
            }

        }
        #endregion
    }
}
