/*
 * Rebuilds the SQLite ServiceOrder table so that it gains a nullable SubmittedById column, tied to
 * Employee (Id) with ON DELETE SET NULL, and a nullable SubmittedOnUtc column, while keeping every
 * existing row. SQLite's ALTER TABLE cannot add a column with that inline reference clause here,
 * so Up copies all rows into a scratch table, drops ServiceOrder, recreates it with the wider
 * schema, copies the rows back by column name and recreates the indexes that the drop removed. The
 * whole sequence runs as one raw SQL batch. Foreign key enforcement is switched off for the batch
 * and back on at its end. Down is empty.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20200709112848_ServiceOrder_Changes")]
    public partial class ServiceOrder_Changes : Migration
    {
        /// <summary>
        /// Applies the rebuild as a single MigrationBuilder.Sql call, so the statements run in the
        /// order written and nothing else in the migration touches ServiceOrder. Each old row keeps
        /// its Id. For example, a row with Id 42 still has Id 42 afterwards, so rows in other
        /// tables that point at that Id still match. Because the table is dropped and refilled with
        /// explicit Ids, the AUTOINCREMENT counter for the new table is set from the largest Id
        /// inserted. Rows added later continue above it.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.Sql(
                @"PRAGMA foreign_keys = 0;

                CREATE TABLE sqlitestudio_temp_table AS SELECT *
                                                          FROM ServiceOrder;

                DROP TABLE ServiceOrder;

                CREATE TABLE ServiceOrder (
                    UniqueId                        BLOB            NOT NULL,
                    Id                              INTEGER         NOT NULL
                                                                    CONSTRAINT PK_ServiceOrder PRIMARY KEY AUTOINCREMENT,
                    IsDirty                         INTEGER         NOT NULL,
                    Guid                            BLOB            NOT NULL,
                    LastUpdatedOn                   TEXT            NOT NULL,
                    SubmitedOn                      TEXT,
                    ShippedOn                       TEXT,
                    CompletedOn                     TEXT,
                    QualityControlOn                TEXT,
                    AcceptedOn                      TEXT,
                    ApprovedOn                      TEXT,
                    DeliveredOn                     TEXT,
                    PaidOn                          TEXT,
                    CancelledOn                     TEXT,
                    SignOffOn                       TEXT,
                    ShippingMethod                  TEXT,
                    PaymentOption                   INTEGER         NOT NULL,
                    PrintServiceComment             INTEGER         NOT NULL,
                    PrintPartReparis                INTEGER         NOT NULL,
                    SecondaryPo                     TEXT,
                    PrintSeparateMeasurement        INTEGER         NOT NULL,
                    SiteAccessNotes                 TEXT,
                    TrackingNumber                  TEXT,
                    SignOffById                     INTEGER,
                    VendorSignOffById               INTEGER,
                    CompletedById                   INTEGER,
                    ShippedById                     INTEGER,
                    AcceptedById                    INTEGER,
                    ApprovedById                    INTEGER,
                    QualityControlById              INTEGER,
                    InvoicedById                    INTEGER,
                    DeliveredById                   INTEGER,
                    PaidById                        INTEGER,
                    CancelledById                   INTEGER,
                    BusinessFromTime                TEXT,
                    BusinessToTime                  TEXT,
                    ProcessDateOption               INTEGER         NOT NULL,
                    DeadlineDate                    TEXT,
                    VendorSignOffOn                 TEXT,
                    LastUpdatedBy                   TEXT,
                    ParentOrderId                   INTEGER,
                    DataVersion                     BLOB,
                    PONumber                        TEXT,
                    CreatedById                     INTEGER         NOT NULL,
                    ServiceNotes                    TEXT,
                    ServicePrivateComments          TEXT,
                    ReturnAccount                   TEXT,
                    ServiceTotal                    TEXT,
                    RepairsTotal                    TEXT,
                    PartsTotal                      TEXT,
                    PartsTotalBeforeDiscount        TEXT,
                    PartsDiscountTotal              DECIMAL (12, 4) NOT NULL,
                    EffectiveTaxRate                DECIMAL (10, 6),
                    TaxAmount                       DECIMAL (12, 4),
                    ShippingFeeBackup               TEXT,
                    LateFeeBackup                   TEXT,
                    ShippingFee                     TEXT,
                    TravelCharge                    TEXT,
                    LateFee                         TEXT,
                    CustomerTaxExcempt              INTEGER         NOT NULL,
                    ServiceDiscount                 TEXT,
                    GrandTotal                      TEXT,
                    PaidAmount                      TEXT,
                    RemainingBalance                TEXT,
                    Instructions                    TEXT,
                    ServiceOrderNumber              INTEGER         NOT NULL,
                    LegacyOrderNumber               TEXT,
                    CustomOrderNumber               TEXT,
                    ShipmentStatus                  INTEGER         NOT NULL,
                    PaymentStatus                   INTEGER         NOT NULL,
                    OrderStatus                     INTEGER         NOT NULL,
                    ClientSiteId                    INTEGER,
                    ShippingAddressId               INTEGER,
                    BillingAddressId                INTEGER,
                    OwnerId                         INTEGER,
                    OwnerDepartmentId               INTEGER,
                    VendorId                        INTEGER,
                    VendorSiteId                    INTEGER,
                    Internal                        INTEGER         NOT NULL,
                    ServiceContractId               INTEGER,
                    ProviderInvoiceDefinitionId     INTEGER,
                    ProviderPackingListDefinitionId INTEGER,
                    ShippingFeeOverride             INTEGER         NOT NULL,
                    LateFeeOverride                 INTEGER         NOT NULL,
                    DiscountWithoutOptions          INTEGER         NOT NULL,
                    TaxOnPreDiscountPrice           INTEGER         NOT NULL,
                    AccountNumber                   TEXT,
                    TradeInCredit                   TEXT,
                    PrepaidCredit                   TEXT,
                    ClientSignature                 BLOB,
                    VendorSignature                 BLOB,
                    InvoicedOn                      TEXT,
                    DesiredDate                     TEXT,
                    ShippingOption                  INTEGER         NOT NULL,
                    CreatedOnUtc                    TEXT            NOT NULL,
                    CreatedOn                       TEXT            NOT NULL,
                    ClientSignedOn                  TEXT,
                    VendorSignedOn                  TEXT,
                    CurrencyId                      INTEGER         NOT NULL,
                    IsLocallyAdded                  INTEGER         NOT NULL,
                    ServiceScheduleSegmentId        INTEGER,
                    UpdatedOnUtc                    TEXT            NOT NULL
                                                                    DEFAULT '0001-01-01 00:00:00',
                    SubmittedById                   INTEGER         REFERENCES Employee (Id) ON DELETE SET NULL,
                    SubmittedOnUtc                  DATETIME,
                    CONSTRAINT FK_ServiceOrder_Employee_AcceptedById FOREIGN KEY (
                        AcceptedById
                    )
                    REFERENCES Employee (Id) ON DELETE SET NULL,
                    CONSTRAINT FK_ServiceOrder_Employee_ApprovedById FOREIGN KEY (
                        ApprovedById
                    )
                    REFERENCES Employee (Id) ON DELETE SET NULL,
                    CONSTRAINT FK_ServiceOrder_Address_BillingAddressId FOREIGN KEY (
                        BillingAddressId
                    )
                    REFERENCES Address (Id) ON DELETE SET NULL,
                    CONSTRAINT FK_ServiceOrder_Employee_CancelledById FOREIGN KEY (
                        CancelledById
                    )
                    REFERENCES Employee (Id) ON DELETE SET NULL,
                    CONSTRAINT FK_ServiceOrder_Site_ClientSiteId FOREIGN KEY (
                        ClientSiteId
                    )
                    REFERENCES Site (Id) ON DELETE SET NULL,
                    CONSTRAINT FK_ServiceOrder_Employee_CompletedById FOREIGN KEY (
                        CompletedById
                    )
                    REFERENCES Employee (Id) ON DELETE SET NULL,
                    CONSTRAINT FK_ServiceOrder_Employee_CreatedById FOREIGN KEY (
                        CreatedById
                    )
                    REFERENCES Employee (Id) ON DELETE CASCADE,
                    CONSTRAINT FK_ServiceOrder_Currency_CurrencyId FOREIGN KEY (
                        CurrencyId
                    )
                    REFERENCES Currency (Id) ON DELETE CASCADE,
                    CONSTRAINT FK_ServiceOrder_Employee_DeliveredById FOREIGN KEY (
                        DeliveredById
                    )
                    REFERENCES Employee (Id) ON DELETE SET NULL,
                    CONSTRAINT FK_ServiceOrder_Employee_InvoicedById FOREIGN KEY (
                        InvoicedById
                    )
                    REFERENCES Employee (Id) ON DELETE SET NULL,
                    CONSTRAINT FK_ServiceOrder_Department_OwnerDepartmentId FOREIGN KEY (
                        OwnerDepartmentId
                    )
                    REFERENCES Department (Id) ON DELETE SET NULL,
                    CONSTRAINT FK_ServiceOrder_Employee_OwnerId FOREIGN KEY (
                        OwnerId
                    )
                    REFERENCES Employee (Id) ON DELETE SET NULL,
                    CONSTRAINT FK_ServiceOrder_Employee_PaidById FOREIGN KEY (
                        PaidById
                    )
                    REFERENCES Employee (Id) ON DELETE SET NULL,
                    CONSTRAINT FK_ServiceOrder_ReportDefinition_ProviderInvoiceDefinitionId FOREIGN KEY (
                        ProviderInvoiceDefinitionId
                    )
                    REFERENCES ReportDefinition (Id) ON DELETE SET NULL,
                    CONSTRAINT FK_ServiceOrder_ReportDefinition_ProviderPackingListDefinitionId FOREIGN KEY (
                        ProviderPackingListDefinitionId
                    )
                    REFERENCES ReportDefinition (Id) ON DELETE SET NULL,
                    CONSTRAINT FK_ServiceOrder_Employee_QualityControlById FOREIGN KEY (
                        QualityControlById
                    )
                    REFERENCES Employee (Id) ON DELETE SET NULL,
                    CONSTRAINT FK_ServiceOrder_ServiceContract_ServiceContractId FOREIGN KEY (
                        ServiceContractId
                    )
                    REFERENCES ServiceContract (Id) ON DELETE SET NULL,
                    CONSTRAINT FK_ServiceOrder_ServiceScheduleSegment_ServiceScheduleSegmentId FOREIGN KEY (
                        ServiceScheduleSegmentId
                    )
                    REFERENCES ServiceScheduleSegment (Id) ON DELETE RESTRICT,
                    CONSTRAINT FK_ServiceOrder_Employee_ShippedById FOREIGN KEY (
                        ShippedById
                    )
                    REFERENCES Employee (Id) ON DELETE SET NULL,
                    CONSTRAINT FK_ServiceOrder_Address_ShippingAddressId FOREIGN KEY (
                        ShippingAddressId
                    )
                    REFERENCES Address (Id) ON DELETE SET NULL,
                    CONSTRAINT FK_ServiceOrder_Employee_SignOffById FOREIGN KEY (
                        SignOffById
                    )
                    REFERENCES Employee (Id) ON DELETE SET NULL,
                    CONSTRAINT FK_ServiceOrder_ClientVendor_VendorId FOREIGN KEY (
                        VendorId
                    )
                    REFERENCES ClientVendor (Id) ON DELETE SET NULL,
                    CONSTRAINT FK_ServiceOrder_Employee_VendorSignOffById FOREIGN KEY (
                        VendorSignOffById
                    )
                    REFERENCES Employee (Id) ON DELETE SET NULL,
                    CONSTRAINT FK_ServiceOrder_Site_VendorSiteId FOREIGN KEY (
                        VendorSiteId
                    )
                    REFERENCES Site (Id) ON DELETE SET NULL
                );

                INSERT INTO ServiceOrder (
                                             UniqueId,
                                             Id,
                                             IsDirty,
                                             Guid,
                                             LastUpdatedOn,
                                             SubmitedOn,
                                             ShippedOn,
                                             CompletedOn,
                                             QualityControlOn,
                                             AcceptedOn,
                                             ApprovedOn,
                                             DeliveredOn,
                                             PaidOn,
                                             CancelledOn,
                                             SignOffOn,
                                             ShippingMethod,
                                             PaymentOption,
                                             PrintServiceComment,
                                             PrintPartReparis,
                                             SecondaryPo,
                                             PrintSeparateMeasurement,
                                             SiteAccessNotes,
                                             TrackingNumber,
                                             SignOffById,
                                             VendorSignOffById,
                                             CompletedById,
                                             ShippedById,
                                             AcceptedById,
                                             ApprovedById,
                                             QualityControlById,
                                             InvoicedById,
                                             DeliveredById,
                                             PaidById,
                                             CancelledById,
                                             BusinessFromTime,
                                             BusinessToTime,
                                             ProcessDateOption,
                                             DeadlineDate,
                                             VendorSignOffOn,
                                             LastUpdatedBy,
                                             ParentOrderId,
                                             DataVersion,
                                             PONumber,
                                             CreatedById,
                                             ServiceNotes,
                                             ServicePrivateComments,
                                             ReturnAccount,
                                             ServiceTotal,
                                             RepairsTotal,
                                             PartsTotal,
                                             PartsTotalBeforeDiscount,
                                             PartsDiscountTotal,
                                             EffectiveTaxRate,
                                             TaxAmount,
                                             ShippingFeeBackup,
                                             LateFeeBackup,
                                             ShippingFee,
                                             TravelCharge,
                                             LateFee,
                                             CustomerTaxExcempt,
                                             ServiceDiscount,
                                             GrandTotal,
                                             PaidAmount,
                                             RemainingBalance,
                                             Instructions,
                                             ServiceOrderNumber,
                                             LegacyOrderNumber,
                                             CustomOrderNumber,
                                             ShipmentStatus,
                                             PaymentStatus,
                                             OrderStatus,
                                             ClientSiteId,
                                             ShippingAddressId,
                                             BillingAddressId,
                                             OwnerId,
                                             OwnerDepartmentId,
                                             VendorId,
                                             VendorSiteId,
                                             Internal,
                                             ServiceContractId,
                                             ProviderInvoiceDefinitionId,
                                             ProviderPackingListDefinitionId,
                                             ShippingFeeOverride,
                                             LateFeeOverride,
                                             DiscountWithoutOptions,
                                             TaxOnPreDiscountPrice,
                                             AccountNumber,
                                             TradeInCredit,
                                             PrepaidCredit,
                                             ClientSignature,
                                             VendorSignature,
                                             InvoicedOn,
                                             DesiredDate,
                                             ShippingOption,
                                             CreatedOnUtc,
                                             CreatedOn,
                                             ClientSignedOn,
                                             VendorSignedOn,
                                             CurrencyId,
                                             IsLocallyAdded,
                                             ServiceScheduleSegmentId,
                                             UpdatedOnUtc
                                         )
                                         SELECT UniqueId,
                                                Id,
                                                IsDirty,
                                                Guid,
                                                LastUpdatedOn,
                                                SubmitedOn,
                                                ShippedOn,
                                                CompletedOn,
                                                QualityControlOn,
                                                AcceptedOn,
                                                ApprovedOn,
                                                DeliveredOn,
                                                PaidOn,
                                                CancelledOn,
                                                SignOffOn,
                                                ShippingMethod,
                                                PaymentOption,
                                                PrintServiceComment,
                                                PrintPartReparis,
                                                SecondaryPo,
                                                PrintSeparateMeasurement,
                                                SiteAccessNotes,
                                                TrackingNumber,
                                                SignOffById,
                                                VendorSignOffById,
                                                CompletedById,
                                                ShippedById,
                                                AcceptedById,
                                                ApprovedById,
                                                QualityControlById,
                                                InvoicedById,
                                                DeliveredById,
                                                PaidById,
                                                CancelledById,
                                                BusinessFromTime,
                                                BusinessToTime,
                                                ProcessDateOption,
                                                DeadlineDate,
                                                VendorSignOffOn,
                                                LastUpdatedBy,
                                                ParentOrderId,
                                                DataVersion,
                                                PONumber,
                                                CreatedById,
                                                ServiceNotes,
                                                ServicePrivateComments,
                                                ReturnAccount,
                                                ServiceTotal,
                                                RepairsTotal,
                                                PartsTotal,
                                                PartsTotalBeforeDiscount,
                                                PartsDiscountTotal,
                                                EffectiveTaxRate,
                                                TaxAmount,
                                                ShippingFeeBackup,
                                                LateFeeBackup,
                                                ShippingFee,
                                                TravelCharge,
                                                LateFee,
                                                CustomerTaxExcempt,
                                                ServiceDiscount,
                                                GrandTotal,
                                                PaidAmount,
                                                RemainingBalance,
                                                Instructions,
                                                ServiceOrderNumber,
                                                LegacyOrderNumber,
                                                CustomOrderNumber,
                                                ShipmentStatus,
                                                PaymentStatus,
                                                OrderStatus,
                                                ClientSiteId,
                                                ShippingAddressId,
                                                BillingAddressId,
                                                OwnerId,
                                                OwnerDepartmentId,
                                                VendorId,
                                                VendorSiteId,
                                                Internal,
                                                ServiceContractId,
                                                ProviderInvoiceDefinitionId,
                                                ProviderPackingListDefinitionId,
                                                ShippingFeeOverride,
                                                LateFeeOverride,
                                                DiscountWithoutOptions,
                                                TaxOnPreDiscountPrice,
                                                AccountNumber,
                                                TradeInCredit,
                                                PrepaidCredit,
                                                ClientSignature,
                                                VendorSignature,
                                                InvoicedOn,
                                                DesiredDate,
                                                ShippingOption,
                                                CreatedOnUtc,
                                                CreatedOn,
                                                ClientSignedOn,
                                                VendorSignedOn,
                                                CurrencyId,
                                                IsLocallyAdded,
                                                ServiceScheduleSegmentId,
                                                UpdatedOnUtc
                                           FROM sqlitestudio_temp_table;

                DROP TABLE sqlitestudio_temp_table;

                CREATE INDEX IX_ServiceOrder_AcceptedById ON ServiceOrder (
                    ""AcceptedById""
                );

                            CREATE INDEX IX_ServiceOrder_ApprovedById ON ServiceOrder(
                                ""ApprovedById""
                            );

                            CREATE INDEX IX_ServiceOrder_BillingAddressId ON ServiceOrder(
                                ""BillingAddressId""
                            );

                            CREATE INDEX IX_ServiceOrder_CancelledById ON ServiceOrder(
                                ""CancelledById""
                            );

                            CREATE INDEX IX_ServiceOrder_ClientSiteId ON ServiceOrder(
                                ""ClientSiteId""
                            );

                            CREATE INDEX IX_ServiceOrder_CompletedById ON ServiceOrder(
                                ""CompletedById""
                            );

                            CREATE INDEX IX_ServiceOrder_CreatedById ON ServiceOrder(
                                ""CreatedById""
                            );

                            CREATE INDEX IX_ServiceOrder_CurrencyId ON ServiceOrder(
                                ""CurrencyId""
                            );

                            CREATE INDEX IX_ServiceOrder_DeliveredById ON ServiceOrder(
                                ""DeliveredById""
                            );

                            CREATE INDEX IX_ServiceOrder_Internal ON ServiceOrder(
                                ""Internal""
                            );

                            CREATE INDEX IX_ServiceOrder_InvoicedById ON ServiceOrder(
                                ""InvoicedById""
                            );

                            CREATE INDEX IX_ServiceOrder_OrderStatus ON ServiceOrder(
                                ""OrderStatus""
                            );

                            CREATE INDEX IX_ServiceOrder_OwnerDepartmentId ON ServiceOrder(
                                ""OwnerDepartmentId""
                            );

                            CREATE INDEX IX_ServiceOrder_OwnerId ON ServiceOrder(
                                ""OwnerId""
                            );

                            CREATE INDEX IX_ServiceOrder_PaidById ON ServiceOrder(
                                ""PaidById""
                            );

                            CREATE INDEX IX_ServiceOrder_PaymentStatus ON ServiceOrder(
                                ""PaymentStatus""
                            );

                            CREATE INDEX IX_ServiceOrder_ProviderInvoiceDefinitionId ON ServiceOrder(
                                ""ProviderInvoiceDefinitionId""
                            );

                            CREATE INDEX IX_ServiceOrder_ProviderPackingListDefinitionId ON ServiceOrder(
                                ""ProviderPackingListDefinitionId""
                            );

                            CREATE INDEX IX_ServiceOrder_QualityControlById ON ServiceOrder(
                                ""QualityControlById""
                            );

                            CREATE INDEX IX_ServiceOrder_ServiceContractId ON ServiceOrder(
                                ""ServiceContractId""
                            );

                            CREATE INDEX IX_ServiceOrder_ServiceScheduleSegmentId ON ServiceOrder(
                                ""ServiceScheduleSegmentId""
                            );

                            CREATE INDEX IX_ServiceOrder_ShipmentStatus ON ServiceOrder(
                                ""ShipmentStatus""
                            );

                            CREATE INDEX IX_ServiceOrder_ShippedById ON ServiceOrder(
                                ""ShippedById""
                            );

                            CREATE INDEX IX_ServiceOrder_ShippingAddressId ON ServiceOrder(
                                ""ShippingAddressId""
                            );

                            CREATE INDEX IX_ServiceOrder_ShippingOption ON ServiceOrder(
                                ""ShippingOption""
                            );

                            CREATE INDEX IX_ServiceOrder_SignOffById ON ServiceOrder(
                                ""SignOffById""
                            );

                            CREATE INDEX IX_ServiceOrder_VendorId ON ServiceOrder(
                                ""VendorId""
                            );

                            CREATE INDEX IX_ServiceOrder_VendorSignOffById ON ServiceOrder(
                                ""VendorSignOffById""
                            );

                            CREATE INDEX IX_ServiceOrder_VendorSiteId ON ServiceOrder(
                                ""VendorSiteId""
                            );

                            PRAGMA foreign_keys = 1;
                            ", true);
        }

        /// <summary>
        /// Rolling back past this migration runs no statements. The rebuilt ServiceOrder table, its
        /// two added columns and its recreated indexes stay as Up left them.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
