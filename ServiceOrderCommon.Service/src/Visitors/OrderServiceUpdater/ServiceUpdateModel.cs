/*
 * Applies service-level, pricing, agreement, document and checklist data to a service order item,
 * using lookup collections loaded once and held by one instance. A caller builds the model with
 * Create, or with CreateWithEmptyServiceLevels when only ASR, pricing and employee data are at
 * hand, then calls one of the Accept methods for each item. AcceptItemForAssetSegment and
 * AcceptItemFromSourceItem each turn their inputs into a ServiceSegmentUpdateView and pass it to
 * AcceptItem. AcceptItem runs a fixed series of update elements on the item and fills the caller's
 * new task and field lists. The GetViews and Validate members are the lookups and checks those
 * methods rely on; most lookups return null when their backing collection is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Models.OrderItems;
using Sydabex.Core.Lib.Models.ServiceTaskPrices;
using Sydabex.Core.Lib.Models.ServiceTasks;
using Sydabex.Core.Lib.Models.Attributes.AssetAttributes;
using Sydabex.Core.Shared.Utils.StringPattern.Containers;
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Storage.Repositories.Agreements.Views;
using ServiceOrderCommon.Storage.Repositories.Assets.Views;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.Order;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.OrderItem;
using ServiceOrderCommon.Storage.Repositories.Schedules.Views;
using ServiceOrderCommon.Storage.Repositories.ServiceCapabilities.Views;
using Sydabex.Core.Shared.Models.Catalog;
using Sydabex.Core.Shared.Models.Employees;
using ServiceOrderCommon.Service.Extensions.AssetServiceRecord;
using ServiceOrderCommon.Service.Extensions.ChecklistField;
using ServiceOrderCommon.Service.Extensions.ScheduleOption;
using ServiceOrderCommon.Service.Extensions.ServiceLevel;
using ServiceOrderCommon.Service.Visitors.OrderServiceUpdater.Elements;
using ServiceOrderCommon.Service.Visitors.OrderServiceUpdater.Views;
using ServiceOrderCommon.Service.Context.Views;
using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Shared.Utils.StringPattern.StringParser;


namespace ServiceOrderCommon.Service.Visitors.OrderServiceUpdater
{
    public sealed class ServiceUpdateModel
    {
        #region Vars
        /// <summary>
        /// Lookup data is kept read-only after construction and queried only by the methods below,
        /// by item, asset, product or level id.
        /// </summary>
        private IReadOnlyCollection<AsrItemView> AsrItemViews { get; }
        private IReadOnlyCollection<OrderItemAttributesView> OrderItemAttributesViews { get; }
        private IReadOnlyCollection<AssetAttributeView> Channels { get; }
        private IReadOnlyCollection<ProductCategoryView> ProductCategoryViews { get; }
        private IReadOnlyCollection<OrderItemChannelsView> ExistingOrderItemChannelsViews { get; }
        private IReadOnlyCollection<ServiceTaskInfoView> ServiceTaskInfoViews { get; }
        private IReadOnlyCollection<ServiceOrderItemTask> ExistingOrderItemTasks { get; }
        private IReadOnlyCollection<ServiceOrderItemField> ExistingServiceOrderItemFields { get; }
        private IReadOnlyCollection<ServiceLevelCategoryView> ServiceLevelCategories { get; }
        /// <summary>
        /// The only property with a public setter, so a caller can replace the tag views after the
        /// model is built.
        /// </summary>
        public IReadOnlyCollection<ServiceTaskPriceServiceTagView> ServiceTaskPriceServiceTagViews { get; set; }
        /// <summary>
        /// Exposed as mutable lists, unlike the other collections, so code outside this class can
        /// add to or read them directly.
        /// </summary>
        public List<ServiceTaskPriceAttributesView> ServiceTaskPriceAttributesViews { get; }
        public List<ServiceTaskPricingView> ServiceTaskPricingViews { get; }
        public IReadOnlyCollection<OrderItemPricingView> OrderItemPricingViews { get; }
        public bool IsOrderNew { get; }
        public OrderContextEmployeeView Employee { get; }
        #endregion

        #region Initialize members

        /// <summary>
        /// Full constructor used by Create; it stores every collection as given, with no copying
        /// and no null checks.
        /// </summary>
        private ServiceUpdateModel(
            IReadOnlyCollection<AsrItemView> asrItemViews,
            IReadOnlyCollection<OrderItemAttributesView> orderItemAttributesViews,
            IReadOnlyCollection<AssetAttributeView> channels,
            IReadOnlyCollection<ProductCategoryView> productCategoryViews,
            IReadOnlyCollection<ServiceOrderItemTask> existingOrderItemTasks,
            IReadOnlyCollection<ServiceOrderItemField> existingServiceOrderItemFields,
            IReadOnlyCollection<OrderItemChannelsView> existingOrderItemChannelsViews,
            IReadOnlyCollection<ServiceTaskInfoView> serviceTaskInfoViews,
            IReadOnlyCollection<ServiceLevelCategoryView> serviceLevelCategories,
            List<ServiceTaskPricingView> serviceTaskPricingViews,
            List<ServiceTaskPriceAttributesView> serviceTaskPriceAttributesViews,
            OrderContextEmployeeView employee,
            bool isOrderNew,
            IReadOnlyCollection<OrderItemPricingView> orderItemPricingViews,
            IReadOnlyCollection<ServiceTaskPriceServiceTagView> serviceTaskPriceServiceTagViews)
        {
            AsrItemViews = asrItemViews;
            OrderItemAttributesViews = orderItemAttributesViews;
            Channels = channels;
            ProductCategoryViews = productCategoryViews;
            ExistingOrderItemTasks = existingOrderItemTasks;
            ExistingServiceOrderItemFields = existingServiceOrderItemFields;
            ExistingOrderItemChannelsViews = existingOrderItemChannelsViews;
            ServiceTaskInfoViews = serviceTaskInfoViews;
            ServiceTaskPricingViews = serviceTaskPricingViews;
            ServiceTaskPriceAttributesViews = serviceTaskPriceAttributesViews;
            ServiceLevelCategories = serviceLevelCategories;
            Employee = employee;
            IsOrderNew = isOrderNew;
            OrderItemPricingViews = orderItemPricingViews;
            ServiceTaskPriceServiceTagViews = serviceTaskPriceServiceTagViews;
        }

        /// <summary>
        /// Reduced constructor: it keeps only ASR views, employee, the new-order flag and item
        /// pricing. The lookup collections are null, whether assigned here or left at their
        /// default, so lookups that use ?. on them return null.
        /// </summary>
        private ServiceUpdateModel(
            IReadOnlyCollection<AsrItemView> asrItemViews,
            OrderContextEmployeeView employee,
            bool isOrderNew,
            IReadOnlyCollection<OrderItemPricingView> orderItemPricingViews)
        {
            AsrItemViews = asrItemViews;
            OrderItemAttributesViews = null;
            Channels = null;
            ProductCategoryViews = null;
            ExistingOrderItemTasks = null;
            ExistingOrderItemChannelsViews = null;
            ServiceTaskInfoViews = null;
            ServiceTaskPricingViews = null;
            ServiceTaskPriceAttributesViews = null;
            Employee = employee;
            IsOrderNew = isOrderNew;
            OrderItemPricingViews = orderItemPricingViews;
        }

        /// <summary>
        /// Factory for the fully loaded model; it passes every argument straight to the private
        /// constructor.
        /// </summary>
        public static ServiceUpdateModel Create(
            IReadOnlyCollection<AsrItemView> asrItemViews,
            IReadOnlyCollection<OrderItemAttributesView> orderItemAttributesViews,
            IReadOnlyCollection<AssetAttributeView> channels,
            IReadOnlyCollection<ProductCategoryView> productCategoryViews,
            IReadOnlyCollection<ServiceOrderItemTask> existingOrderItemTasks,
            IReadOnlyCollection<ServiceOrderItemField> existingServiceOrderItemFields,
            IReadOnlyCollection<OrderItemChannelsView> existingOrderItemChannelsViews,
            IReadOnlyCollection<ServiceTaskInfoView> serviceTaskInfoViews,
            IReadOnlyCollection<ServiceLevelCategoryView> serviceLevelCategories,
            List<ServiceTaskPricingView> serviceTaskPricingViews,
            List<ServiceTaskPriceAttributesView> serviceTaskPriceAttributesViews,
            OrderContextEmployeeView employee,
            bool isOrderNew,
            IReadOnlyCollection<OrderItemPricingView> orderItemPricingViews,
            IReadOnlyCollection<ServiceTaskPriceServiceTagView> serviceTaskPriceServiceTagViews
        )
        {
            return new ServiceUpdateModel(
                asrItemViews,
                orderItemAttributesViews,
                channels,
                productCategoryViews,
                existingOrderItemTasks,
                existingServiceOrderItemFields,
                existingOrderItemChannelsViews,
                serviceTaskInfoViews,
                serviceLevelCategories,
                serviceTaskPricingViews,
                serviceTaskPriceAttributesViews,
                employee,
                isOrderNew,
                orderItemPricingViews,
                serviceTaskPriceServiceTagViews
            );
        }

        /// <summary>
        /// Factory for a model with no service level data, used where only pricing and employee
        /// details are applied.
        /// </summary>
        public static ServiceUpdateModel CreateWithEmptyServiceLevels(
            IReadOnlyCollection<AsrItemView> asrItemViews,
            OrderContextEmployeeView employee,
            bool isOrderNew,
            IReadOnlyCollection<OrderItemPricingView> orderItemPricingViews
        )
        {
            return new ServiceUpdateModel(
                asrItemViews,
                employee,
                isOrderNew,
                orderItemPricingViews
            );
        }

        #endregion

        #region GetViews

        /// <summary>
        /// Finds the stored field with the given name under the given task id; returns null when
        /// there is no match or no stored fields.
        /// </summary>
        internal ServiceOrderItemField GetExistingItemField(
            int serviceOrderItemTaskId,
            string fieldName)
        {
            return ExistingServiceOrderItemFields?.Where(item =>
                item.ServiceOrderItemTaskId == serviceOrderItemTaskId).FirstOrDefault(item =>
                item.Name == fieldName);
        }
        /// <summary>
        /// Returns stored fields whose names no longer appear in any checklist field parsed from
        /// the current task names. With no tasks, or a null task collection, the result is an empty
        /// list, so nothing counts as obsolete.
        /// </summary>
        internal List<ServiceOrderItemField> GetObsoleteItemFieldsFromExistingItemFields()
        {
            if (ExistingOrderItemTasks is null || ExistingOrderItemTasks.Empty())
            {
                return new List<ServiceOrderItemField>();
            }

            // Every task name is parsed into items and the checklist field names are gathered
            // across all tasks into one set of names.
            var itemFieldNames = ExistingOrderItemTasks.SelectMany(item =>
                    new ServiceOrderItemFieldParser(item.TaskName).Parse())
                .GetChecklistFieldNames();

            return ExistingServiceOrderItemFields.Where(item => !itemFieldNames.Contains(item.Name)).ToList();
        }

        /// <summary>
        /// First channels view for the item, or null when none is stored or the collection is null.
        /// </summary>
        internal OrderItemChannelsView GetOrderItemChannelsView(int serviceOrderItemId)
        {
            return ExistingOrderItemChannelsViews?.FirstOrDefault(item => item.ServiceOrderItemId == serviceOrderItemId);
        }

        private ProductCategoryView GetProductCategoryView(int productId)
        {
            return ProductCategoryViews?.FirstOrDefault(item => item.ProductId == productId);
        }

        /// <summary>
        /// First ASR view for the item, or null; callers below read AssetId and ProductId from it
        /// directly.
        /// </summary>
        internal AsrItemView GetAsrItemView(int serviceOrderItemId)
        {
            return AsrItemViews?.FirstOrDefault(item => item.ServiceOrderItemId == serviceOrderItemId);
        }

        /// <summary>
        /// Picks a service-tag price view whose tag matches the item's ASR vendor tag, ignoring
        /// case.
        /// </summary>
        public ServiceTaskPriceServiceTagView GetServiceTaskPriceServiceTagView(int serviceOrderItemId, ServiceSegmentUpdateView serviceSegmentUpdateView,
            OrderItemPricingView orderItemPricingView)
        {
            var asrItemServiceTag = AsrItemViews?.Where(item => item.ServiceOrderItemId == serviceOrderItemId).Select(item => item.VendorTag).FirstOrDefault();
            // A tag view qualifies if its pricing id equals the segment's pricing id, or if the
            // order item pricing has no pricing id at all, in which case every tag view qualifies,
            // or if it equals that item pricing id. The middle test short-circuits, so .Value in
            // the last test is only read when the id is present. A null tag collection becomes
            // empty, giving null.
            return (ServiceTaskPriceServiceTagViews?.Where(item => (serviceSegmentUpdateView?.ServicePricingId != null && item.ServiceTaskPricingId == serviceSegmentUpdateView.ServicePricingId.Value) ||
                                                                   (orderItemPricingView != null && orderItemPricingView.ServicePricingId == null) ||
                                                                   (orderItemPricingView != null && item.ServiceTaskPricingId == orderItemPricingView.ServicePricingId.Value))
                        ?? []).FirstOrDefault(item => string.Equals(item.ServiceTag, asrItemServiceTag, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Chooses one pricing id among the item's pricing rows by rank. Sorting a bool in
        /// descending order puts true first. A row with an agreement pricing id wins. Ties go to
        /// the row matching the segment's pricing id, then to one with a client pricing id, then to
        /// one with a company pricing id. Example: rows A (company only) and B (client only) give
        /// B. No rows gives null.
        /// </summary>
        internal int? GetPricingId(int serviceOrderItemId, SegmentServiceView segmentServiceView)
        {
            return OrderItemPricingViews?.Where(item => item.ServiceOrderItemId == serviceOrderItemId)
                .OrderByDescending(item => item.AgreementServicePricingId != null)
                .ThenByDescending(item => item.ServicePricingId == segmentServiceView?.ServicePricingId)
                .ThenByDescending(item => item.ClientServicePricingId != null)
                .ThenByDescending(item => item.CompanyServicePricingId != null)
                .Select(item => item.ServicePricingId).FirstOrDefault();
        }

        /// <summary>
        /// Channel attribute view for the asset, or null.
        /// </summary>
        private AssetAttributeView GetAssetAttributeView(int assetId)
        {
            return Channels?.FirstOrDefault(item => item.AssetId == assetId);
        }

        /// <summary>
        /// Tasks of one service level in display order. Tasks marked IfSelected are kept only when
        /// their option id is among the selected ids, and a null option id is read as 0; every
        /// other availability is always kept.
        /// </summary>
        private List<ServiceTaskInfoView> GetServiceTaskInfoViews(int? serviceLevelId, int[] serviceOptionIds)
        {
            return ServiceTaskInfoViews?.Where(item => item.ServiceLevelId == serviceLevelId)
                .Where(item => item.ServiceTaskAvailability != ServiceTaskAvailability.IfSelected || serviceOptionIds.Contains(item.ServiceOptionId.GetValueOrDefault()))
                .OrderBy(item => item.DisplayOrder)
                .ToList();
        }

        /// <summary>
        /// Builds the distinct list of document number and section pairs for a level: each task
        /// document that has a number, plus the segment's own document when the asset document is
        /// in use.
        /// </summary>
        private List<(string docNumber, string docSection)> GetDocumentNumbers(ServiceSegmentUpdateView segmentView, bool useAssetDocument)
        {
            var serviceTaskDocuments = GetServiceTaskInfoViews(segmentView.ServiceLevelId, segmentView.ServiceOptionIds)
                .Where(item => item.DocumentNumber.IsNotNullOrWhiteSpace())
                .Select(item => (item.DocumentNumber, item.DocumentSection))
                .ToList();

            if (useAssetDocument && segmentView.DocumentNumber.IsNotNullOrWhiteSpace())
            {
                serviceTaskDocuments.Add((segmentView.DocumentNumber, segmentView.DocumentSection));
            }

            // Pairs are deduplicated on number and section as stored, then a null section is
            // turned into an empty string.
            return serviceTaskDocuments.DistinctBy(item => (item.DocumentNumber, item.DocumentSection))
                .Select(item => (item.DocumentNumber, item.DocumentSection ?? string.Empty)).ToList();
        }

        /// <summary>
        /// All attribute rows for the item as a new list, or null when no attributes are loaded.
        /// </summary>
        internal List<OrderItemAttributesView> GetOrderItemAttributesViews(int serviceOrderItemId)
        {
            return OrderItemAttributesViews?.Where(item => item.ServiceOrderItemId == serviceOrderItemId).ToList();
        }

        /// <summary>
        /// Stored task of the item whose service option matches; a null option id matches a task
        /// whose option id is also null.
        /// </summary>
        internal ServiceOrderItemTask GetExistingServiceOrderItemTask(int serviceOrderItemId, int? serviceOptionId)
        {
            return ExistingOrderItemTasks?.Where(item => item.ServiceOrderItemId == serviceOrderItemId).FirstOrDefault(item => item.ServiceTask.ServiceOptionId == serviceOptionId);
        }

        /// <summary>
        /// Default task of a level: the first included task with no service option, in collection
        /// order.
        /// </summary>
        private ServiceTaskInfoView GetDefaultTask(int? serviceLevelId)
        {
            return ServiceTaskInfoViews?.Where(item => item.ServiceLevelId == serviceLevelId)
                .Where(item => item.ServiceOptionId == null)
                .Where(item => item.ServiceTaskAvailability == ServiceTaskAvailability.Included)
                .FirstOrDefault();
        }

        #endregion

        #region Validate

        /// <summary>
        /// Decides whether a service level may be applied to a product. No level gives false. A
        /// level that appears in no category link is open to every product. Otherwise the product
        /// needs a category, and it passes if its root category id is 1100 or if the level is
        /// linked to that exact category. Example: level 5 linked only to category 20, product in
        /// category 30 under another root, gives false.
        /// </summary>
        private bool CanUpdateServiceLevel(int productId, int? serviceLevelId)
        {
            if (serviceLevelId == null)
            {
                return false;
            }

            if (ServiceLevelCategories.All(item => item.ServiceLevelId != serviceLevelId.Value))
            {
                return true;
            }

            var category = ProductCategoryViews?.FirstOrDefault(item => item.ProductId == productId);
            if (category == null)
            {
                return false;
            }

            if (category.RootCategoryId == 1100)
            {
                return true;
            }

            return ServiceLevelCategories.Any(item =>
                item.ServiceLevelId == serviceLevelId && item.CategoryId == category.CategoryId);
        }

        /// <summary>
        /// The checklist may be disabled only when the level's default task exists and its
        /// ChecklistPassFail is explicitly false; a missing task or a null value counts as
        /// required.
        /// </summary>
        private bool CanChecklistDisabled(int? serviceLevelId)
        {
            var defaultTask = GetDefaultTask(serviceLevelId);
            var isChecklistRequired = defaultTask?.ChecklistPassFail != false;

            return !isChecklistRequired;
        }

        #endregion

        #region Accept

        /// <summary>
        /// Applies just the pricing id to the item through the pricing element.
        /// </summary>
        public static void AcceptItemPrice(ServiceOrderItem serviceOrderItem, int? servicePricingId)
        {
            ServicePricingUpdateElement.Accept(serviceOrderItem, servicePricingId);
        }

        /// <summary>
        /// Writes a segment's values into the item. Employee notes, group, pricing, agreement and
        /// PO number are applied every time. The level, documents, options and checklist are
        /// applied only when CanUpdateServiceLevel allows it.
        /// </summary>
        public void AcceptItem(
            ServiceOrderItem serviceOrderItem,
            List<ServiceOrderItemTask> newServiceOrderItemTasks,
            List<ServiceOrderItemField> newServiceOrderItemFields,
            ServiceSegmentUpdateView segmentView)
        {
            EmployeeUpdateElement.Accept(serviceOrderItem, segmentView.ForceNotes, Employee.AliasFullName, Employee.Id, segmentView.ServiceNotes);
            ServiceGroupUpdateElement.Accept(serviceOrderItem, segmentView.ServiceGroupId, segmentView.ServiceGroupName);
            // The segment's own pricing id takes precedence; the agreement pricing id is used only
            // when it is null.
            ServicePricingUpdateElement.Accept(serviceOrderItem,
                segmentView.ServicePricingId ?? segmentView.ServiceAgreementPricingId
            );
            ServiceAgreementUpdateElement.Accept(serviceOrderItem, segmentView.ServiceAgreementId, segmentView.ServiceAgreementItemId);
            ServicePoNumberUpdateElement.Accept(serviceOrderItem, segmentView.PoNumber);

            // When the level is not allowed, the item's level is emptied and nothing further is
            // applied, so the new task and field lists are not touched.
            if (!CanUpdateServiceLevel(segmentView.ProductId, segmentView.ServiceLevelId))
            {
                EmptyLevelUpdateElement.Accept(serviceOrderItem, null);
                return;
            }

            var assetAttributeView = GetAssetAttributeView(segmentView.AssetId);
            var serviceTaskInfoViews = GetServiceTaskInfoViews(segmentView.ServiceLevelId, segmentView.ServiceOptionIds);
            var productCategoryView = GetProductCategoryView(segmentView.ProductId);
            // These lookups are all done before any of the update elements that follow run.
            var canChecklistDisabled = CanChecklistDisabled(segmentView.ServiceLevelId);

            ChannelCountUpdateElement.Accept(serviceOrderItem, assetAttributeView);
            StandardUpdateElement.Accept(serviceOrderItem,
                segmentView.AllowVendorSelectSpecifications,
                segmentView.AsFoundStandardGroupId,
                segmentView.AsLeftStandardGroupId);

            // A document on the item's ASR takes precedence over the segment's. Example: ASR doc
            // "D1" gives docNumber "D1" with the ASR section. With no ASR doc, the segment's
            // number is used and a null section becomes empty. When no number results, the section
            // is null.
            var (asrDoc, asrSection) = AsrItemViewExtension.GetDocumentNumberAndSectionOrDefault(AsrItemViews, serviceOrderItem.Id);
            var useAssetDocument = asrDoc.IsNotNullOrWhiteSpace();
            var docNumber = useAssetDocument ? asrDoc : segmentView.DocumentNumber;
            var docSection = !docNumber.IsNullOrWhiteSpace()
                ? (useAssetDocument ? asrSection : segmentView.DocumentSection ?? string.Empty)
                : null;

            // When the ASR document is used, the segment's document is still added to the list, so
            // both can appear.
            var documentNumbers = GetDocumentNumbers(segmentView, useAssetDocument);

            ServiceLevelUpdateElement.Accept(serviceOrderItem, segmentView.ServiceLevelName, segmentView.ServiceLevelCode, docNumber, docSection, documentNumbers);
            // Receives this model so that it can call the internal lookups for existing tasks,
            // fields and pricing while filling the new lists.
            ServiceLevelOptionsUpdateElement.Accept(this, serviceOrderItem, newServiceOrderItemTasks, newServiceOrderItemFields, serviceTaskInfoViews, productCategoryView, OrderItemPricingViews, segmentView);
            ChecklistUpdateElement.Accept(serviceOrderItem, canChecklistDisabled);
        }

        /// <summary>
        /// Applies the schedule segment of the item's asset service record, or falls back to the
        /// agreement or to the asset's previous level. Every path returns true.
        /// </summary>
        public bool AcceptItemForAssetSegment(
            ServiceOrderItem serviceOrderItem,
            List<ServiceOrderItemTask> newServiceOrderItemTasks,
            List<ServiceOrderItemField> newServiceOrderItemFields,
            IList<OrderAssetServiceRecordView> orderAssetServiceRecordViews,
            List<SegmentServiceView> segmentServiceViews,
            List<ScheduleOptionView> scheduleOptions,
            List<PreviousServiceLevelView> previousServiceLevelViews,
            List<EmployeeSelectView> technicianViews,
            AgreementServiceView agreementServiceView,
            int vendorCompanyId
        )
        {
            // The item's service record leads to its schedule segment, and that segment, filtered
            // by vendor company, to the segment service view; it is null when none matches.
            var scheduleSegmentId = orderAssetServiceRecordViews.GetScheduleSegmentIdByServiceRecord(serviceOrderItem.AssetServiceRecordId);
            var segmentServiceView = segmentServiceViews.SelectBySegment(scheduleSegmentId, vendorCompanyId);
            var asrItemView = GetAsrItemView(serviceOrderItem.Id);
            // The ranked pricing id is worked out up front because each branch below can use it.
            var pricingId = GetPricingId(serviceOrderItem.Id, segmentServiceView);


            if (segmentServiceView != null)
            {
                var technicianView = technicianViews.FirstOrDefault(item => item.EmployeeId == segmentServiceView.TechnicianId);
                // A technician is written as the completer only when the item has none yet, or
                // when its task threshold is ignored.
                if (technicianView != null && (serviceOrderItem.CompletedById == null || serviceOrderItem.IgnoreTaskThreshold))
                {
                    serviceOrderItem.CompletedById = technicianView.EmployeeId;
                    serviceOrderItem.CompletedByName = StringUtils.ComposeFullName(technicianView.Alias, technicianView.FirstName, technicianView.LastName);
                }

                // When neither the segment nor the agreement names a group, the level is emptied
                // from the agreement view and the item is done.
                if (segmentServiceView.ServiceGroupId == null && agreementServiceView != null && agreementServiceView.ServiceGroupId == null)
                {
                    EmptyLevelUpdateElement.Accept(serviceOrderItem, agreementServiceView);
                    return true;
                }

                var serviceOptionIds = scheduleOptions.GetServiceOptionIds(segmentServiceView.ScheduleSegmentId);
                // A segment that defers to an agreement and has no group of its own takes its
                // options from the agreement. This gives no options when no agreement view is
                // present.
                if (segmentServiceView.ServiceGroupId == null && segmentServiceView.ServiceAgreementId != null)
                {
                    serviceOptionIds = agreementServiceView?.ServiceOptionIds.ToArray() ?? Array.Empty<int>();
                }

                // Segment values take precedence and the agreement fills the gaps. Vendor-selected
                // specifications are allowed if either one allows them. The segment's pricing id
                // falls back to the ranked pricing id.
                var serviceSegmentUpdateView = ServiceSegmentUpdateView.CreateWithServiceNotes(
                    assetId: asrItemView.AssetId,
                    productId: asrItemView.ProductId,
                    serviceLevelId: segmentServiceView.ServiceLevelId ?? agreementServiceView?.ServiceLevelId,
                    allowVendorSelectSpecifications: segmentServiceView.AllowVendorSelectSpecifications ||
                                                     agreementServiceView?.AllowVendorSelectSpecifications == true,
                    serviceLevelName: segmentServiceView.ServiceLevelName ?? agreementServiceView?.ServiceLevelName,
                    serviceLevelCode: segmentServiceView.ServiceLevelCode ?? agreementServiceView?.ServiceLevelCode,
                    documentNumber: segmentServiceView.DocumentNumber,
                    documentSection: segmentServiceView.DocumentSection,
                    serviceOptionIds: serviceOptionIds,
                    serviceGroupId: segmentServiceView.ServiceGroupId ?? agreementServiceView?.ServiceGroupId,
                    serviceType: segmentServiceView.ServiceType,
                    asFoundStandardGroupId: segmentServiceView.AsFoundStandardGroupId,
                    asLeftStandardGroupId: segmentServiceView.AsLeftStandardGroupId,
                    servicePricingId: segmentServiceView.ServicePricingId ?? pricingId,
                    serviceAgreementPricingId: agreementServiceView?.ServicePricingId,
                    serviceAgreementId: segmentServiceView.ServiceAgreementId ?? agreementServiceView?.ServiceAgreementId,
                    serviceAgreementItemId: segmentServiceView.ServiceAgreementItemId ?? agreementServiceView?.ServiceAgreementItemId,
                    poNumber: segmentServiceView.ServiceAgreementPoNumber,
                    serviceNotes: segmentServiceView.ServiceNotes);

                AcceptItem(serviceOrderItem, newServiceOrderItemTasks, newServiceOrderItemFields, serviceSegmentUpdateView);
            }
            else if (agreementServiceView != null)
            {
                AcceptItemPrice(serviceOrderItem, pricingId);
                EmptyLevelUpdateElement.Accept(serviceOrderItem, agreementServiceView);
                return true;
            }
            else
            {
                // With neither a segment nor an agreement, the asset's previous service level is
                // reused. With none, only the price is set.
                var previousServiceLevelView = previousServiceLevelViews.GetPreviousServiceLevelView(asrItemView.AssetId);
                if (previousServiceLevelView == null)
                {
                    AcceptItemPrice(serviceOrderItem, pricingId);
                    return true;
                }

                var previousServiceSegmentUpdateView = previousServiceLevelView.ToServiceSegmentUpdateView();
                // Here agreementServiceView is null, so a previous level with no pricing id always
                // takes the ranked pricing id.
                if (previousServiceSegmentUpdateView.ServicePricingId is null)
                {
                    if (agreementServiceView?.AgreementPriceExist != true)
                    {
                        previousServiceSegmentUpdateView.ServicePricingId = pricingId;
                    }
                }

                AcceptItem(serviceOrderItem, newServiceOrderItemTasks, newServiceOrderItemFields, previousServiceSegmentUpdateView);
            }

            return true;
        }

        /// <summary>
        /// Copies the service level of a source item onto the target item. When the source has no
        /// level view, the target is left unchanged.
        /// </summary>
        public void AcceptItemFromSourceItem(
            ServiceOrderItem serviceOrderItem,
            ServiceOrderItem sourceOrderItem,
            List<ServiceOrderItemTask> newServiceOrderItemTasks,
            List<ServiceOrderItemField> newServiceOrderItemFields,
            List<ServiceOrderItemAssetLevelView> itemServiceLevelViews,
            List<ServiceOrderOptionView> itemServiceOptionViews)
        {
            var itemServiceLevelView = itemServiceLevelViews.FirstOrDefault(item => item.ServiceOrderItemId == sourceOrderItem.Id);
            if (itemServiceLevelView == null)
            {
                return;
            }

            // Asset and product come from the target item's ASR view, while the options and notes
            // come from the source item.
            var asrItemView = GetAsrItemView(serviceOrderItem.Id);
            // The agreement pricing id is null, so AcceptItem prices the item only from the source
            // level's pricing id.
            var serviceSegmentUpdateView = ServiceSegmentUpdateView.CreateWithServiceNotes(
                assetId: asrItemView.AssetId,
                productId: asrItemView.ProductId,
                serviceLevelId: itemServiceLevelView.ServiceLevelId,
                allowVendorSelectSpecifications: itemServiceLevelView.AllowVendorSelectSpecifications,
                serviceLevelName: itemServiceLevelView.ServiceLevelName,
                serviceLevelCode: itemServiceLevelView.ServiceLevelCode,
                documentNumber: itemServiceLevelView.DocumentNumber,
                documentSection: itemServiceLevelView.DocumentSection,
                serviceOptionIds: itemServiceOptionViews.GetServiceOptionIds(sourceOrderItem.Id),
                serviceGroupId: itemServiceLevelView.ServiceGroupId,
                serviceType: itemServiceLevelView.ServiceType,
                asFoundStandardGroupId: itemServiceLevelView.AsFoundStandardGroupId,
                asLeftStandardGroupId: itemServiceLevelView.AsLeftStandardGroupId,
                servicePricingId: itemServiceLevelView.ServicePricingId,
                serviceAgreementPricingId: null,
                serviceAgreementId: itemServiceLevelView.ServiceAgreementId,
                serviceAgreementItemId: itemServiceLevelView.ServiceAgreementItemId,
                poNumber: itemServiceLevelView.PoNumber,
                serviceNotes: sourceOrderItem.ClientNotes);

            AcceptItem(serviceOrderItem, newServiceOrderItemTasks, newServiceOrderItemFields, serviceSegmentUpdateView);
        }

        #endregion
    }
}
