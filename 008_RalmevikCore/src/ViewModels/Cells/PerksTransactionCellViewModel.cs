/*
 * Builds the summary row for one perk transaction in a list, and keeps the transaction itself in a
 * public readonly field. The constructor sets everything once. Whether the transaction counts as
 * negative decides the subtitle, background colour and perks amount, and its type decides the
 * title and whether points are shown. Selection is always handled, by running the navigation
 * delegate passed in.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;

using Ralmevik.DTO;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.DTO.Enums;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class PerksTransactionCellViewModel : BaseCellViewModel, IHandleSelection
    {
        private bool _showPoints;
        private string _title;
        private string _subtitle;
        private string _pointsValue;
        private string _perksValue;
        private Color _perksBackground;

        public readonly PerkTransaction Transaction;

        public bool HandleSelection => true;

        /// <summary>
        /// Set only from the constructor argument; a null delegate is stored as is.
        /// </summary>
        public Func<Task> OnCellSelected { get; private set; }

        public bool ShowPoints
        {
            get { return _showPoints; }
            set { SetProperty(ref _showPoints, value); }
        }

        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        public string Subtitle
        {
            get { return _subtitle; }
            set { SetProperty(ref _subtitle, value); }
        }

        public string PointsValue
        {
            get { return _pointsValue; }
            set { SetProperty(ref _pointsValue, value); }
        }

        public string PerksValue
        {
            get { return _perksValue; }
            set { SetProperty(ref _perksValue, value); }
        }

        public string Points => Strings.Points;
        public string Perks => Strings.Perks;

        public Color PerksBackground
        {
            get { return _perksBackground; }
            set { SetProperty(ref _perksBackground, value); }
        }

        public PerksTransactionCellViewModel(PerkTransaction transaction, Func<Task> navigationAction)
        {
            OnCellSelected = navigationAction;

            Transaction = transaction;

            // Negative transactions show the date they happened and the amount without its sign on
            // MediumPink, so a Perks of -10 reads "$10". Other transactions show the good-through
            // date and Perks as stored, on PeacockBlue.
            if (transaction.IsNegativeValueTransaction())
            {
                // Previously redeemed
                Subtitle = Strings.Redeemed + ' ' + transaction.Date.ToShortDateString();
                PerksBackground = Colors.MediumPink;
                PerksValue = string.Format("${0}", Math.Abs(transaction.Perks));
            }
            else
            {
                Subtitle = Strings.Goodthrough + ' ' + transaction.GetGoodThroughDate().ToShortDateString();
                PerksValue = string.Format("${0}", transaction.Perks);
                PerksBackground = Colors.PeacockBlue;
            }

            // PointsValue is a nullable number, and ToString on an empty nullable gives an empty
            // string, so a missing value leaves the points text blank.
            PointsValue = transaction.PointsValue.ToString();

            // Points are hidden only for redemptions; purchases, returns and any other type show
            // them.
            ShowPoints = transaction.TransactionType != PerkTransactionType.Redemption;

            // Three known types get fixed titles; any other type falls back to its display name,
            // and a null name becomes an empty string so the label never binds null.
            switch (transaction.TransactionType)
            {
                case PerkTransactionType.Redemption:
                    {
                        Title = Strings.PerksRewardsRedeemed;
                        break;
                    }
                case PerkTransactionType.Purchase:
                    {
                        Title = Strings.PerksRewardsEarned;
                        break;
                    }
                case PerkTransactionType.Return:
                    {
                        Title = Strings.PerksRewardsReturned;
                        break;
                    }
                default:
                    {
                        Title = transaction.GetDisplayTansactionType() ?? "";

                        break;
                    }
            }
        }
    }
}
