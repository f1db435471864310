/*
 * Rebuilds the SQLite table ServiceScheduleSegment so that it gains a nullable ServicePricingId
 * column that references ServicePricing (Id) with ON DELETE SET NULL. Entity Framework Core runs
 * Up when it applies this migration to a DatabaseContext database. Up copies every existing row
 * into a temporary table, drops the old table, creates the new one and copies the rows back. It
 * then drops the temporary table and recreates the ServiceScheduleSegment_ServiceScheduleId index.
 * Foreign key enforcement is switched off for the whole rebuild and switched back on at the end,
 * so the statements must run in this order.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20210816093717_ServiceScheduleSegment_AddedColumn")]
    public partial class ServiceScheduleSegment_AddedColumn : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        protected override void Up(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // CREATE TABLE AS SELECT keeps the data but none of the keys or constraints, which is
            // why the full definition is written out again. The INSERT names every column except
            // ServicePricingId, so each copied row gets NULL there. The copy also carries the old
            // Id values, so existing keys stay the same and AUTOINCREMENT carries on above the
            // largest copied Id. DROP TABLE removes the table's indexes as well, so
            // IX_ServiceScheduleSegment_ServiceScheduleId has to be created again after the data
            // is back. DateAdjustment has DEFAULT 0 only for rows inserted later; copied rows keep
            // their old values.
            migrationBuilder.Sql(@"PRAGMA foreign_keys = 0;

CREATE TABLE sqlitestudio_temp_table AS SELECT *
                                          FROM ServiceScheduleSegment;

DROP TABLE ServiceScheduleSegment;

CREATE TABLE ServiceScheduleSegment (
    UniqueId               BLOB    NOT NULL,
    Id                     INTEGER NOT NULL
                                   CONSTRAINT PK_ServiceScheduleSegment PRIMARY KEY AUTOINCREMENT,
    IsDirty                INTEGER NOT NULL,
    SegmentName            TEXT,
    ServiceScheduleId      INTEGER NOT NULL,
    OnFailSegmentId        INTEGER,
    DocumentNumber         TEXT,
    DocumentSection        TEXT,
    DisplayOrder           INTEGER,
    ServiceNotes           TEXT,
    TaskNotes              TEXT,
    ServiceInterval        INTEGER NOT NULL,
    IntervalCycle          INTEGER NOT NULL,
    IntervalLength         INTEGER NOT NULL,
    OnDay                  INTEGER NOT NULL,
    OnMonth                INTEGER NOT NULL,
    WeekdayOfMonth         INTEGER NOT NULL,
    OnSegmentId            INTEGER,
    OnWeekDays             INTEGER NOT NULL,
    ServiceGroupId         INTEGER,
    ServiceLevelId         INTEGER,
    DepartmentId           INTEGER,
    DepartmentEmployeeId   INTEGER,
    IsDeleted              INTEGER NOT NULL,
    LockedByVendor         INTEGER NOT NULL,
    ClientVendorId         INTEGER,
    AsFoundStandardGroupId INTEGER,
    AsLeftStandardGroupId  INTEGER,
    AdvanceRecallPeriod    INTEGER NOT NULL,
    DaysBeforeDue          INTEGER NOT NULL,
    PastDueGracePeriod     INTEGER NOT NULL,
    DaysAfterDue           INTEGER NOT NULL,
    UsePeriodInReports     INTEGER NOT NULL,
    DateAdjustment         INTEGER NOT NULL
                                   DEFAULT 0,
    ServiceAgreementId     INTEGER REFERENCES ServiceAgreement (Id),
    ServicePricingId       INTEGER REFERENCES ServicePricing (Id) ON DELETE SET NULL,
    CONSTRAINT FK_ServiceScheduleSegment_ServiceSchedule_ServiceScheduleId FOREIGN KEY (
        ServiceScheduleId
    )
    REFERENCES ServiceSchedule (Id) ON DELETE CASCADE
);

INSERT INTO ServiceScheduleSegment (
                                       UniqueId,
                                       Id,
                                       IsDirty,
                                       SegmentName,
                                       ServiceScheduleId,
                                       OnFailSegmentId,
                                       DocumentNumber,
                                       DocumentSection,
                                       DisplayOrder,
                                       ServiceNotes,
                                       TaskNotes,
                                       ServiceInterval,
                                       IntervalCycle,
                                       IntervalLength,
                                       OnDay,
                                       OnMonth,
                                       WeekdayOfMonth,
                                       OnSegmentId,
                                       OnWeekDays,
                                       ServiceGroupId,
                                       ServiceLevelId,
                                       DepartmentId,
                                       DepartmentEmployeeId,
                                       IsDeleted,
                                       LockedByVendor,
                                       ClientVendorId,
                                       AsFoundStandardGroupId,
                                       AsLeftStandardGroupId,
                                       AdvanceRecallPeriod,
                                       DaysBeforeDue,
                                       PastDueGracePeriod,
                                       DaysAfterDue,
                                       UsePeriodInReports,
                                       DateAdjustment,
                                       ServiceAgreementId
                                   )
                                   SELECT UniqueId,
                                          Id,
                                          IsDirty,
                                          SegmentName,
                                          ServiceScheduleId,
                                          OnFailSegmentId,
                                          DocumentNumber,
                                          DocumentSection,
                                          DisplayOrder,
                                          ServiceNotes,
                                          TaskNotes,
                                          ServiceInterval,
                                          IntervalCycle,
                                          IntervalLength,
                                          OnDay,
                                          OnMonth,
                                          WeekdayOfMonth,
                                          OnSegmentId,
                                          OnWeekDays,
                                          ServiceGroupId,
                                          ServiceLevelId,
                                          DepartmentId,
                                          DepartmentEmployeeId,
                                          IsDeleted,
                                          LockedByVendor,
                                          ClientVendorId,
                                          AsFoundStandardGroupId,
                                          AsLeftStandardGroupId,
                                          AdvanceRecallPeriod,
                                          DaysBeforeDue,
                                          PastDueGracePeriod,
                                          DaysAfterDue,
                                          UsePeriodInReports,
                                          DateAdjustment,
                                          ServiceAgreementId
                                     FROM sqlitestudio_temp_table;

DROP TABLE sqlitestudio_temp_table;

CREATE INDEX IX_ServiceScheduleSegment_ServiceScheduleId ON ServiceScheduleSegment (
    ""ServiceScheduleId""
);

            PRAGMA foreign_keys = 1;

            ", true);
        }

        protected override void Down(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
        }
    }
}
