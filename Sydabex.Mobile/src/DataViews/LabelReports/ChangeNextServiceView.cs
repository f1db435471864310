/*
 * Bundles asset service views and next-service task choices with an asset service record id and an
 * IsForward flag.
 */
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Models;
using Sydabex.Data.Views.Assets;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Mobile.Mvvm.DataModels;

namespace Sydabex.Mobile.DataViews.LabelReports
{
    public class ChangeNextServiceView
    {
        public IList<AssetServiceView> AssetServiceViews { get; set; }
        public IList<SelectListItem<string, int>> NextServiceTasks { get; set; }
        public int AssetServiceRecordId { get; set; }
        public bool IsForward { get; set; }

        public bool IsEmptyNextService
        {
            get
            {
                return AssetServiceViews.Empty();
            }
        }

        /// <summary>
        /// The asset service list is kept by reference. The tasks are copied into a new
        /// SelectListItem list with the same Text and Value, so later changes to the source list
        /// are not seen. A null nextServiceTasks makes Select throw ArgumentNullException.
        /// </summary>
        public ChangeNextServiceView(IList<AssetServiceView> assetServiceViews, IList<CoreListItem<string, int>> nextServiceTasks, int asetServiceRecordId, bool isForward)
        {
            AssetServiceViews = assetServiceViews;
            NextServiceTasks = nextServiceTasks.Select(item => new SelectListItem<string, int>
            {
                Value = item.Value,
                Text = item.Text
            }).ToList();
            AssetServiceRecordId = asetServiceRecordId;
            IsForward = isForward;
        }
    }
}
