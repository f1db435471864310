/*
 * Turns database view rows for service orders into report dataset objects.
 * ToServiceOrderItemReports maps each order line, recalculates part or repair charges when the
 * total is not overridden, and uses the two segment-option extensions to expand packed text into
 * newline-separated columns. UpdateOrderProps and UpdateAddresses fill an existing
 * ServiceOrderReport in place, resolving employee names from a supplied list and picking fallback
 * addresses by type. ConvertSignatureToImage turns stored signature bytes into image bytes, and
 * ToServiceOrderItemTaskReport fills field values into task names before mapping. Nothing is kept
 * between calls; every method works only on its arguments.
 */
using Sydabex.Core.Extensions;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib;
using Sydabex.Core.Lib.Calculation;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.PriceUtils;
using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Shared.Utils.StringPattern.StringReplacer;
using Sydabex.Report.Core.Enums;
using Sydabex.Report.Datasets;
using Sydabex.Report.Views;
using Sydabex.Mobile.Reporting.Storage.Views;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sydabex.Mobile.Reporting.Service.Utils
{
    internal static class OrderReportUtil
    {
        /// <summary>
        /// Builds one report per summary view, in input order; an empty collection gives an empty
        /// list. Each report starts from the Map result, and the steps below only overwrite or add
        /// fields.
        /// </summary>
        public static List<ServiceOrderItemReport> ToServiceOrderItemReports(ICollection<OrderSummaryView> orderSummaryViews)
        {
            var result = new List<ServiceOrderItemReport>();
            foreach (var item in orderSummaryViews)
            {
                var report = item.Map<ServiceOrderItemReport>();
                // The view's UpdatedOn is replaced by the value from
                // ConvertUtcToPacificStandardTime, so the report does not carry the raw stored
                // timestamp.
                report.UpdatedOn = item.UpdatedOn.ConvertUtcToPacificStandardTime();
                report.AssetCustodianName = StringUtils.ComposeFullName(item.CustodianFirstName, item.CustodianLastName);

                // Only rows with a part id get a recalculated charge; all other rows keep whatever
                // PartRepairCharges value Map produced.
                if (item.OrderItemPartId.HasValue)
                {
                    // The override flag checked depends on taxability: a taxable item is
                    // recalculated unless OverridePartsTotal is set, and a non-taxable one unless
                    // OverrideRepairsTotal is set. For example, a taxable item with
                    // OverrideRepairsTotal true and OverridePartsTotal false is still
                    // recalculated.
                    if ((item.IsTaxable && !item.OverridePartsTotal) ||
                        (!item.IsTaxable && !item.OverrideRepairsTotal))
                    {
                        // A missing price is passed as 0. The other inputs go to the shared price
                        // calculation unchanged, so hourly pricing and time spent are handled
                        // there.
                        report.PartRepairCharges = PriceUtil.PartCalculation.CalculatePrice(
                            item.Quantity,
                            item.Discount,
                            item.Price ?? 0,
                            item.DeliveryCharge,
                            item.TimeSpentInMinutes,
                            item.IsHourlyPricing);
                    }
                }

                // Both calls return early on blank input, which leaves the mapped ServiceOptions
                // fields untouched.
                report.UpdateSegmentOptions(item.SegmentOptions);
                report.UpdateSegmentOptionsDocumentNumbers(item.SegmentOptionsDocumentNumbers);

                result.Add(report);
            }

            return result;
        }

        /// <summary>
        /// Expects segment options packed as lines of pipe-separated values. The second value on
        /// each line becomes a service option name and the third becomes its price. For example,
        /// "7|Calibration|25.00" adds "Calibration" to ServiceOptions and "25.00" to
        /// ServiceOptionsPrice.
        /// </summary>
        internal static void UpdateSegmentOptions(this ServiceOrderItemReport soiReport, string segmentOptions)
        {
            if (string.IsNullOrWhiteSpace(segmentOptions))
            {
                return;
            }

            var names = new List<string>();
            var prices = new List<string>();
            // Real line breaks and the literal escaped text "\n", "\r" and "\r\n" all count as
            // separators. Any empty pieces left by a "\r\n" pair are dropped by
            // RemoveEmptyEntries, and whitespace-only lines are removed afterwards.
            var splitted = segmentOptions
                .Split(new[] { "\n", "\r", "\r\n", "\\n", "\\r", "\\r\\n" }, StringSplitOptions.RemoveEmptyEntries)
                .Where(item => !string.IsNullOrWhiteSpace(item));
            foreach (var item in splitted)
            {
                var items = item.Split('|');
                // Lines with fewer than three values are skipped as a whole. This keeps the names
                // and prices lists the same length, so line N of one column matches line N of the
                // other. Values past the third are ignored.
                if (items.Length >= 3)
                {
                    names.Add(items[1]);
                    prices.Add(items[2]);
                }
            }
            // The two columns are written even when no line qualified. In that case each becomes
            // an empty string rather than keeping its earlier value.
            soiReport.ServiceOptions = string.Join(Environment.NewLine, names);
            soiReport.ServiceOptionsPrice = string.Join(Environment.NewLine, prices);
        }

        /// <summary>
        /// Breaks the document-number text apart with SplitByPipe, drops blank pieces and joins the
        /// rest one per line into ServiceOptionsDocumentNumbers.
        /// </summary>
        internal static void UpdateSegmentOptionsDocumentNumbers(this ServiceOrderItemReport soiReport, string segmentOptionsDocumentNumbers)
        {
            if (string.IsNullOrWhiteSpace(segmentOptionsDocumentNumbers))
            {
                return;
            }

            var documents = segmentOptionsDocumentNumbers.SplitByPipe().Where(item => item.IsNotNullOrWhiteSpace());
            soiReport.ServiceOptionsDocumentNumbers = string.Join(Environment.NewLine, documents);
        }

        /// <summary>
        /// Copies order fields from the view onto an existing report, in place. Nullable amounts
        /// such as the late fee, shipping fee, tax amount and tax rate become 0 when null. Employee
        /// id fields are turned into names by searching employeeViews.
        /// </summary>
        public static void UpdateOrderProps(ServiceOrderReport orderReport, ServiceOrderReportView orderView, List<EmployeeNameView> employeeViews)
        {
            //Order Props
            orderReport.Guid = orderView.Guid;
            orderReport.ProcessDateOption = orderView.ProcessDateOption;
            orderReport.DesiredDate = orderView.DesiredDate;
            orderReport.DeadlineDate = orderView.DeadlineDate;
            orderReport.BusinessHoursFrom = orderView.BusinessFromTime;
            orderReport.VendorSignOffOn = orderView.VendorSignOffOn;
            orderReport.BusinessHoursTo = orderView.BusinessToTime;
            orderReport.ProviderLogo = orderView.ProviderLogo;
            orderReport.DomainName = orderView.DomainName;
            orderReport.NumberOfInstruments = orderView.NumberOfInstruments;
            orderReport.AssigneeName = orderView.AssigneeName;

            //Totals
            orderReport.ServiceDiscount = orderView.ServiceDiscount;
            orderReport.ReturnAccount = orderView.ReturnAccount;
            orderReport.PartsTotal = orderView.PartsTotal;
            orderReport.PartsTotalBeforeDiscount = orderView.PartsTotalBeforeDiscount;
            orderReport.RepairsTotal = orderView.RepairsTotal;
            orderReport.ServiceTotal = orderView.ServiceTotal;
            orderReport.LateFee = orderView.LateFee.GetValueOrDefault();
            orderReport.ShippingFee = orderView.ShippingFee.GetValueOrDefault();
            orderReport.TaxAmount = orderView.TaxAmount.GetValueOrDefault();
            orderReport.EffectiveTaxRate = orderView.EffectiveTaxRate.GetValueOrDefault();
            orderReport.GrandTotal = orderView.GrandTotal;
            orderReport.PartsDiscountTotal = orderView.PartsDiscountTotal;
            orderReport.AmountPaid = orderView.PaidAmount;
            orderReport.BalanceTotal = orderView.RemainingBalance;

            orderReport.TravelCharge = orderView.TravelCharge;
            orderReport.ServiceOrderId = orderView.ServiceOrderId;
            orderReport.ShippedOn = orderView.ShippedOn;
            orderReport.SubmittedOn = orderView.SubmitedOn;
            orderReport.CreatedOn = orderView.CreatedOn;
            orderReport.InvoicedOn = orderView.InvoicedOn;
            orderReport.CompletedOn = orderView.CompletedOn;
            orderReport.AcceptedOn = orderView.AcceptedOn;
            orderReport.ApprovedOn = orderView.ApprovedOn;
            orderReport.DeliveredOn = orderView.DeliveredOn;
            orderReport.PaidOn = orderView.PaidOn;
            orderReport.CancelledOn = orderView.CancelledOn;
            // ClientSignOffOn, SignOffOn and SignOffDate are all read from the same view field,
            // SignOffOn.
            orderReport.ClientSignOffOn = orderView.SignOffOn;
            orderReport.SignOffOn = orderView.SignOffOn;
            orderReport.ClientNotes = orderView.Instructions;
            // The enum values are stored as their integer values, except PaymentOption, which is
            // stored as its name text.
            orderReport.ShipmentStatus = (int)orderView.ShipmentStatus;
            orderReport.OrderShippingOption = (int)orderView.OrderShippingOption;
            orderReport.PaymentStatus = (int)orderView.PaymentStatus;
            orderReport.PaymentOption = orderView.PaymentOption.ToString();
            orderReport.OrderStatus = (int)orderView.OrderStatus;
            orderReport.DisplayServiceComments = orderView.PrintServiceComment;
            orderReport.ServiceNotes = orderView.ServiceNotes;
            orderReport.DisplayPartRepairs = orderView.PrintPartReparis;
            orderReport.PrintSeparateMeasurement = orderView.PrintSeparateMeasurement;
            orderReport.ServiceOrderNumber = orderView.ServiceOrderNumber;
            // Both signatures pass through ConvertSignatureToImage, so each is null when the
            // stored bytes are empty or carry no comma-separated payload.
            orderReport.ClientSignature = ConvertSignatureToImage(orderView.ClientSignature);
            orderReport.VendorSignature = ConvertSignatureToImage(orderView.VendorSignature);
            orderReport.VendorSignedOn = orderView.VendorSignedOn;
            orderReport.TradeInCredit = orderView.TradeInCredit;
            orderReport.PrepaidCredit = orderView.PrepaidCredit;
            orderReport.PONumber = orderView.PONumber;
            orderReport.SecondaryPo = orderView.SecondaryPo;
            orderReport.ShippedDate = orderView.ShipmentStatus.GetShipmentStatusDate(orderView.ShippedOn, orderView.DeliveredOn);
            orderReport.SiteAccessNotes = orderView.SiteAccessNotes;
            orderReport.Location = orderView.ShippingAddress;
            // A custom order number wins when it is not blank. Otherwise the number is built from
            // the vendor company id and the numeric order number.
            orderReport.ServiceOrderNumberText =
                string.IsNullOrWhiteSpace(orderView.CustomOrderNumber) ?
                    ServiceOrderUtil.ServiceOrderFullNumber(orderView.VendorCompanyId, orderView.ServiceOrderNumber) :
                    orderView.CustomOrderNumber;
            orderReport.ClientSignedOn = orderView.ClientSignedOn;
            orderReport.SignOffDate = orderView.SignOffOn;
            orderReport.QualityControlDate = orderView.QualityControlOn;
            orderReport.TrackingNumber = orderView.TrackingNumber;
            orderReport.VendorSite = orderView.VendorSite;
            orderReport.ClientStickerNotes = orderView.ClientStickerNotes;
            orderReport.OrderStickerNotes = orderView.OrderStickerNotes;
            orderReport.AssetStickerNotes = orderView.AssetStickerNotes;
            // Both shipping methods come from the same two service names, given to Coalesce in
            // opposite order.
            orderReport.ShippingMethod = orderView.ShippingServiceName.Coalesce(orderView.ReturnShippingServiceName);
            orderReport.ReturnShippingMethod = orderView.ReturnShippingServiceName.Coalesce(orderView.ShippingServiceName);
            orderReport.OwnerDepartment = orderView.OwnerDepartment;
            orderReport.POBalance = orderView.POBalance;
            orderReport.ServiceTaxation = orderView.ServiceContractServiceTaxation;
            // The service contract's interest rate is used whenever it has a value; otherwise the
            // vendor company's rate is used.
            orderReport.InterestRate = (orderView.ServiceContractInterestRate.HasValue ? orderView.ServiceContractInterestRate.GetValueOrDefault() : orderView.VendorCompanyInterestRate);
            // For the contract grace period, -1 is treated like null, so either case falls back to
            // the vendor company's grace period.
            orderReport.GracePeriod = ((orderView.ServiceContractGracePeriod.HasValue && orderView.ServiceContractGracePeriod != -1) ? orderView.ServiceContractGracePeriod.Value : orderView.VendorCompanyGracePeriod);
            // Reads orderReport.GracePeriod, so it must run after the line above sets that field.
            orderReport.PaymentDueOn = ServiceOrderCalculation.PaymentDue(orderView.InvoicedOn, orderReport.GracePeriod);
            orderReport.VendorCompanyId = orderView.VendorCompanyId;
            orderReport.AccountNumber = orderView.ClientAccountNumberText;
            orderReport.VendorSiteId = orderView.VendorSiteId.GetValueOrDefault();

            orderReport.SiteName = orderView.VendorSite;
            orderReport.FederalNumber = orderView.VendorFederalNumber;
            orderReport.MasterTemplateName = orderView.MasterTemplateName;
            orderReport.OrderWorkflowName = orderView.OrderWorkflowName;
            orderReport.RequestWorkflowName = orderView.RequestWorkflowName;
            // Each name lookup takes the first employee whose id matches and gives null when none
            // matches. ClientSignOffByName, SignOffName and SignOffByName all use SignOffById, so
            // they always hold the same value.
            orderReport.ClientSignOffByName = employeeViews
                .Where(item => item.EmployeeId == orderView.SignOffById)
                .Select(item => item.GetFullName())
                .FirstOrDefault();
            orderReport.SignOffName = employeeViews
                .Where(item => item.EmployeeId == orderView.SignOffById)
                .Select(item => item.GetFullName())
                .FirstOrDefault();
            orderReport.QualityControlName = employeeViews
                .Where(item => item.EmployeeId == orderView.QualityControlById)
                .Select(item => item.GetFullName())
                .FirstOrDefault();
            orderReport.CreatedByName = employeeViews
                .Where(item => item.EmployeeId == orderView.CreatedById)
                .Select(item => item.GetFullName())
                .FirstOrDefault();
            orderReport.CompletedByName = employeeViews
                .Where(item => item.EmployeeId == orderView.CompletedById)
                .Select(item => item.GetFullName())
                .FirstOrDefault();
            orderReport.ShippedByName = employeeViews
                .Where(item => item.EmployeeId == orderView.ShippedById)
                .Select(item => item.GetFullName())
                .FirstOrDefault();
            orderReport.AcceptedByName = employeeViews
                .Where(item => item.EmployeeId == orderView.AcceptedById)
                .Select(item => item.GetFullName())
                .FirstOrDefault();
            orderReport.ApproveByName = employeeViews
                .Where(item => item.EmployeeId == orderView.ApprovedById)
                .Select(item => item.GetFullName())
                .FirstOrDefault();
            orderReport.InvoicedByName = employeeViews
                .Where(item => item.EmployeeId == orderView.InvoicedById)
                .Select(item => item.GetFullName())
                .FirstOrDefault();
            orderReport.DeliveredByName = employeeViews
                .Where(item => item.EmployeeId == orderView.DeliveredById)
                .Select(item => item.GetFullName())
                .FirstOrDefault();
            orderReport.PaidByName = employeeViews
                .Where(item => item.EmployeeId == orderView.PaidById)
                .Select(item => item.GetFullName())
                .FirstOrDefault();
            orderReport.CancelledByName = employeeViews
                .Where(item => item.EmployeeId == orderView.CancelledById)
                .Select(item => item.GetFullName())
                .FirstOrDefault();
            orderReport.SignOffByName = employeeViews
                .Where(item => item.EmployeeId == orderView.SignOffById)
                .Select(item => item.GetFullName())
                .FirstOrDefault();
            orderReport.VendorSignOffByName = employeeViews
                .Where(item => item.EmployeeId == orderView.VendorSignOffById)
                .Select(item => item.GetFullName())
                .FirstOrDefault();
            orderReport.OwnerName = employeeViews
                .Where(item => item.EmployeeId == orderView.OwnerId)
                .Select(item => item.GetFullName())
                .FirstOrDefault();
            orderReport.ClientCompanyDomain = orderView.ClientCompanyDomain;
            orderReport.ClientClass = orderView.ClientClass;
            orderReport.ClientStatus = orderView.ClientStatus;
            orderReport.ClientInvoicing = orderView.ClientInvoicing;
            orderReport.ClientStanding = orderView.ClientStanding;
            orderReport.ClientCategory = orderView.ClientCategory;
            orderReport.ClientSiteCode = orderView.ClientSiteCode;
        }

        /// <summary>
        /// Fills the report's four address blocks from the first address of each type; if a type
        /// appears more than once, only the first is used. Billing and service addresses are passed
        /// to AddressUtil as found, which may be null.
        /// </summary>
        public static void UpdateAddresses(ServiceOrderReport order, List<AddressView> addresses)
        {
            var billing = addresses.FirstOrDefault(item => item.AddressType == AddressType.Billing);
            AddressUtil.UpdateBillingAddress(order, billing);

            var service = addresses.FirstOrDefault(item => item.AddressType == AddressType.Service);
            AddressUtil.UpdateShippingAddress(order, service);

            // For the vendor, a VendorShipping address that is missing or empty is replaced by the
            // VendorServiceCompany address. The result goes to UpdateProviderBillingAddress.
            var vendorShipping = addresses.FirstOrDefault(item => item.AddressType == AddressType.VendorShipping);
            if (vendorShipping == null || vendorShipping.IsAddressEmpty())
            {
                vendorShipping = addresses.FirstOrDefault(item => item.AddressType == AddressType.VendorServiceCompany);
            }
            AddressUtil.UpdateProviderBillingAddress(order, vendorShipping);

            // if we don't have a vendor billing address use the vendors service address
            var vendorBilling = addresses.FirstOrDefault(item => item.AddressType == AddressType.VendorBilling);
            // A VendorBilling address that is missing or empty falls back to the
            // VendorServiceShipping address. The result goes to UpdateProviderShippingAddress.
            if (vendorBilling == null || vendorBilling.IsAddressEmpty())
            {
                vendorBilling = addresses.FirstOrDefault(item => item.AddressType == AddressType.VendorServiceShipping);
            }
            AddressUtil.UpdateProviderShippingAddress(order, vendorBilling);
        }

        /// <summary>
        /// Returns null for null or empty input. Otherwise it turns the bytes into text with
        /// GetBase64StringFromByteArray and needs at least one comma in that text. Only the part
        /// between the first and second comma is base64-decoded and returned; anything after a
        /// second comma is dropped. Convert.FromBase64String throws a FormatException if that part
        /// is not valid base64.
        /// </summary>
        public static byte[] ConvertSignatureToImage(this byte[] signature)
        {
            if (signature == null || !signature.Any()) { return null; }

            var str = CryptographyUtil.GetBase64StringFromByteArray(signature);
            var arr = str.Split(',');

            if (arr.Length < 2)
            {
                return null;
            }

            return Convert.FromBase64String(arr[1]);
        }

        /// <summary>
        /// Builds task reports only for tasks whose name is not blank; tasks with blank names are
        /// left out of the result entirely.
        /// </summary>
        public static List<ServiceOrderItemTaskReport> ToServiceOrderItemTaskReport(ICollection<ServiceOrderItemTaskReportView> serviceOrderItemTaskReportViews,
            IReadOnlyCollection<ServiceOrderItemFieldView> itemFieldViews)
        {
            var reports = new List<ServiceOrderItemTaskReport>();
            var itemTasks = serviceOrderItemTaskReportViews
                .Where(item => item.TaskName.IsNotNullOrWhiteSpace());
            foreach (var itemTask in itemTasks)
            {
                // Collects the (Value, FieldId) pairs of the fields that belong to this task. The
                // query is lazy and only runs when the replacer reads it.
                var fieldIdValues = itemFieldViews
                    .Where(field => field.ServiceOrderItemTaskId == itemTask.Id)
                    .Select(item => (item.Value, item.FieldId));
                // Writes the replaced name back onto the input view, so the caller's view objects
                // are changed as well as the returned reports.
                itemTask.TaskName = new ServiceOrderItemFieldReplacer(itemTask.TaskName, fieldIdValues).Replace();
                var model = itemTask.ToModel<ServiceOrderItemTaskReport>();
                reports.Add(model);
            }

            return reports;
        }
    }
}
