/*
 * Changes the schema of a SQLite database in one migration. Up first adds three nullable text
 * formula columns to SpecificationTolerance through the migration builder. It then rebuilds
 * ServiceScheduleSegment with raw SQL, using the copy, drop, recreate and copy-back sequence
 * SQLite relies on for changes ALTER TABLE cannot make. The attributes bind the migration to
 * DatabaseContext, and EF Core applies migrations in the order of their id string. Down makes no
 * changes, so reverting past this migration leaves both tables as Up left them.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sydabex.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(Persistence.Context.DatabaseContext))]
    [Migration("20221221174137_SpecificationTolerance_Changes")]
    public partial class SpecificationTolerance_Changes : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is nullable and has no default, so every existing SpecificationTolerance
            // row reads NULL here and no backfill step is needed. SQLite appends an added column
            // after the table's existing columns.
            migrationBuilder.AddColumn<string>(
                name: "MaximumFormula",
                table: "SpecificationTolerance",
                nullable: true);

            // This column has the same shape as MaximumFormula. The three formula columns carry no
            // constraint tying them together, so a row may set any subset of them, or none.
            migrationBuilder.AddColumn<string>(
                name: "MinimumFormula",
                table: "SpecificationTolerance",
                nullable: true);

            // This is the last of the three additions. It runs as an ordinary migration operation,
            // while the SQL batch that follows is executed with its transaction suppressed.
            migrationBuilder.AddColumn<string>(
                name: "PrecisionFormula",
                table: "SpecificationTolerance",
                nullable: true);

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
    OriginalDueDateBasedOn INTEGER NOT NULL
                                   DEFAULT 0,
    NextServiceBasedOn     INTEGER NOT NULL
                                   DEFAULT 0,
    ExcludedWeekDays       INTEGER NOT NULL
                                   DEFAULT 0,
    SkipDirection          INTEGER NOT NULL
                                   DEFAULT 0,
    IsInserted             INTEGER NOT NULL
                                   DEFAULT 0,
    ServiceSiteId          INTEGER,
    CONSTRAINT FK_ServiceScheduleSegment_ServiceSchedule_ServiceScheduleId FOREIGN KEY (
        ServiceScheduleId
    )
    REFERENCES ServiceSchedule (Id) ON DELETE CASCADE,
    FOREIGN KEY (
        ServiceSiteId
    )
    REFERENCES Site (Id) ON DELETE SET NULL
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
                                       ServiceAgreementId,
                                       ServicePricingId,
                                       OriginalDueDateBasedOn,
                                       NextServiceBasedOn,
                                       ExcludedWeekDays,
                                       SkipDirection,
                                       IsInserted,
                                       ServiceSiteId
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
                                          ServiceAgreementId,
                                          ServicePricingId,
                                          OriginalDueDateBasedOn,
                                          NextServiceBasedOn,
                                          ExcludedWeekDays,
                                          SkipDirection,
                                          IsInserted,
                                          ServiceSiteId
                                     FROM sqlitestudio_temp_table;

DROP TABLE sqlitestudio_temp_table;

CREATE INDEX IX_ServiceScheduleSegment_ServiceScheduleId ON ServiceScheduleSegment (
    ""ServiceScheduleId"");

PRAGMA foreign_keys = 1;
            ", suppressTransaction: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
