/*
 * Rebuilds the SQLite ServiceOrderItem table so that it carries foreign keys to
 * AssetServiceRecord, ServiceOrder, ServiceAgreement and to itself, because SQLite cannot add such
 * constraints to an existing table with ALTER TABLE. Up runs one raw script that copies every row
 * into a scratch table, drops ServiceOrderItem and recreates it with the constraints, copies the
 * rows back column by column, then drops the scratch table. Foreign key enforcement is off for the
 * whole script and is switched back on at its end. Down runs no statements.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20210903073542_ServiceOrderItem_AddedFK")]
    public partial class ServiceOrderItem_AddedFK : Migration
    {
        /// <summary>
        /// The INSERT names every column explicitly, so each column of the old table must appear in
        /// both the new CREATE TABLE and both column lists, or its data is lost when the old table
        /// is dropped. Copying Id as-is keeps every row's key, so references from other tables and
        /// from OriginalOrderItemId still point at the same rows. The self-referencing cascade
        /// means deleting item 5 also deletes item 9 if its OriginalOrderItemId is 5, and then any
        /// item pointing at 9, and so on down the chain.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.Sql(@"PRAGMA foreign_keys = 0;

CREATE TABLE sqlitestudio_temp_table AS SELECT *
                                          FROM ServiceOrderItem;

DROP TABLE ServiceOrderItem;

CREATE TABLE ServiceOrderItem (
    UniqueId                              BLOB    NOT NULL,
    Id                                    INTEGER NOT NULL
                                                  CONSTRAINT PK_ServiceOrderItem PRIMARY KEY AUTOINCREMENT,
    IsDirty                               INTEGER NOT NULL,
    ServiceName                           TEXT,
    ServiceLevel                          TEXT,
    ServiceLevelCode                      TEXT,
    NextServiceLevel                      TEXT,
    NextServiceLevelCode                  TEXT,
    ServiceType                           TEXT,
    DocumentNumber                        TEXT,
    DocumentSection                       TEXT,
    AsFoundResult                         INTEGER,
    AsLeftResult                          INTEGER,
    AsFoundStandardGroupId                INTEGER,
    AsLeftStandardGroupId                 INTEGER,
    ServiceGroupId                        INTEGER,
    NextServiceDate                       TEXT,
    ServiceDate                           TEXT,
    LabelProviderReportDefinitionId       INTEGER,
    CertificateProviderReportDefinitionId INTEGER,
    ClientNotes                           TEXT,
    ServiceComments                       TEXT,
    PrivateComments                       TEXT,
    AsFoundCheck                          INTEGER,
    AsLeftCheck                           INTEGER,
    ResultStatus                          INTEGER NOT NULL,
    WorkStatus                            INTEGER NOT NULL,
    CustomWorkStatus                      TEXT,
    ChannelCount                          INTEGER,
    OrderItemNumber                       INTEGER,
    IsDeleted                             INTEGER NOT NULL,
    AssetServiceRecordId                  INTEGER NOT NULL,
    ServiceOrderId                        INTEGER NOT NULL,
    DataVersion                           BLOB,
    ServiceTotal                          TEXT,
    OverrideServiceTotal                  INTEGER NOT NULL,
    RepairsTotal                          TEXT,
    OverrideRepairsTotal                  INTEGER NOT NULL,
    PartsTotal                            TEXT,
    PartsTotalBeforeDiscount              TEXT,
    OverridePartsTotal                    INTEGER NOT NULL,
    IsLimited                             INTEGER NOT NULL,
    UpdatedById                           INTEGER,
    UpdatedBy                             TEXT,
    CheckedOn                             TEXT,
    CheckedByName                         TEXT,
    CheckedById                           INTEGER,
    CompletedOn                           TEXT,
    CompletedByName                       TEXT,
    CompletedById                         INTEGER,
    DocumentNumberValues                  TEXT,
    ReceivedOn                            TEXT,
    ReceivedById                          INTEGER,
    IsLocallyAdded                        INTEGER NOT NULL,
    OriginalOrderItemId                   INTEGER,
    UpdatedOnUtc                          TEXT    NOT NULL
                                                  DEFAULT '0001-01-01 00:00:00',
    CreatedOnUtc                          TEXT    NOT NULL
                                                  DEFAULT '0001-01-01 00:00:00',
    LockedByName                          TEXT,
    LockedOn                              TEXT,
    ServiceAgreementId                    INTEGER,
    ServicePricingId                      INTEGER,
    CreatedById                           INTEGER,
    CreatedOn                             TEXT,
    CONSTRAINT FK_ServiceOrderItem_AssetServiceRecord_AssetServiceRecordId FOREIGN KEY (
        AssetServiceRecordId
    )
    REFERENCES AssetServiceRecord (Id) ON DELETE CASCADE,
    CONSTRAINT FK_ServiceOrderItem_ServiceOrderItem_OriginalOrderItemId FOREIGN KEY (
        OriginalOrderItemId
    )
    REFERENCES ServiceOrderItem (Id) ON DELETE CASCADE,
    CONSTRAINT FK_ServiceOrderItem_ServiceOrder_ServiceOrderId FOREIGN KEY (
        ServiceOrderId
    )
    REFERENCES ServiceOrder (Id) ON DELETE CASCADE,
    CONSTRAINT FK_ServiceOrderItem_ServiceAgreement_Id FOREIGN KEY (
        ServiceAgreementId
    )
    REFERENCES ServiceAgreement (Id) ON DELETE SET NULL
);

INSERT INTO ServiceOrderItem (
                                 UniqueId,
                                 Id,
                                 IsDirty,
                                 ServiceName,
                                 ServiceLevel,
                                 ServiceLevelCode,
                                 NextServiceLevel,
                                 NextServiceLevelCode,
                                 ServiceType,
                                 DocumentNumber,
                                 DocumentSection,
                                 AsFoundResult,
                                 AsLeftResult,
                                 AsFoundStandardGroupId,
                                 AsLeftStandardGroupId,
                                 ServiceGroupId,
                                 NextServiceDate,
                                 ServiceDate,
                                 LabelProviderReportDefinitionId,
                                 CertificateProviderReportDefinitionId,
                                 ClientNotes,
                                 ServiceComments,
                                 PrivateComments,
                                 AsFoundCheck,
                                 AsLeftCheck,
                                 ResultStatus,
                                 WorkStatus,
                                 CustomWorkStatus,
                                 ChannelCount,
                                 OrderItemNumber,
                                 IsDeleted,
                                 AssetServiceRecordId,
                                 ServiceOrderId,
                                 DataVersion,
                                 ServiceTotal,
                                 OverrideServiceTotal,
                                 RepairsTotal,
                                 OverrideRepairsTotal,
                                 PartsTotal,
                                 PartsTotalBeforeDiscount,
                                 OverridePartsTotal,
                                 IsLimited,
                                 UpdatedById,
                                 UpdatedBy,
                                 CheckedOn,
                                 CheckedByName,
                                 CheckedById,
                                 CompletedOn,
                                 CompletedByName,
                                 CompletedById,
                                 DocumentNumberValues,
                                 ReceivedOn,
                                 ReceivedById,
                                 IsLocallyAdded,
                                 OriginalOrderItemId,
                                 UpdatedOnUtc,
                                 CreatedOnUtc,
                                 LockedByName,
                                 LockedOn,
                                 ServiceAgreementId,
                                 ServicePricingId,
                                 CreatedById,
                                 CreatedOn
                             )
                             SELECT UniqueId,
                                    Id,
                                    IsDirty,
                                    ServiceName,
                                    ServiceLevel,
                                    ServiceLevelCode,
                                    NextServiceLevel,
                                    NextServiceLevelCode,
                                    ServiceType,
                                    DocumentNumber,
                                    DocumentSection,
                                    AsFoundResult,
                                    AsLeftResult,
                                    AsFoundStandardGroupId,
                                    AsLeftStandardGroupId,
                                    ServiceGroupId,
                                    NextServiceDate,
                                    ServiceDate,
                                    LabelProviderReportDefinitionId,
                                    CertificateProviderReportDefinitionId,
                                    ClientNotes,
                                    ServiceComments,
                                    PrivateComments,
                                    AsFoundCheck,
                                    AsLeftCheck,
                                    ResultStatus,
                                    WorkStatus,
                                    CustomWorkStatus,
                                    ChannelCount,
                                    OrderItemNumber,
                                    IsDeleted,
                                    AssetServiceRecordId,
                                    ServiceOrderId,
                                    DataVersion,
                                    ServiceTotal,
                                    OverrideServiceTotal,
                                    RepairsTotal,
                                    OverrideRepairsTotal,
                                    PartsTotal,
                                    PartsTotalBeforeDiscount,
                                    OverridePartsTotal,
                                    IsLimited,
                                    UpdatedById,
                                    UpdatedBy,
                                    CheckedOn,
                                    CheckedByName,
                                    CheckedById,
                                    CompletedOn,
                                    CompletedByName,
                                    CompletedById,
                                    DocumentNumberValues,
                                    ReceivedOn,
                                    ReceivedById,
                                    IsLocallyAdded,
                                    OriginalOrderItemId,
                                    UpdatedOnUtc,
                                    CreatedOnUtc,
                                    LockedByName,
                                    LockedOn,
                                    ServiceAgreementId,
                                    ServicePricingId,
                                    CreatedById,
                                    CreatedOn
                               FROM sqlitestudio_temp_table;

DROP TABLE sqlitestudio_temp_table;

PRAGMA foreign_keys = 1;", true);
        }

        /// <summary>
        /// Reverting this migration leaves the rebuilt table and its four foreign keys as they are;
        /// EF Core only removes this migration's entry from its history table.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {

        }
    }
}
