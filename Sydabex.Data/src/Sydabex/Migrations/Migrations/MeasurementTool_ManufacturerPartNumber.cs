/*
 * Adds a nullable ManufacturerPartNumber text column to the SQLite MeasurementTool table by
 * rebuilding it: the table is copied into a scratch table, dropped, recreated with the new column
 * list, refilled from the copy, and given back its two indexes. Down runs the same rebuild with
 * the column left out, which removes the column together with any values stored in it. Each
 * direction is a single raw SQL batch passed to MigrationBuilder.Sql, so EF Core does not generate
 * any schema operations for this migration. The DbContext attribute ties the migration to
 * DatabaseContext. EF Core records the id in the Migration attribute once Up has run, and the
 * leading digits of that id set its place in the order of that context's migrations.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Migrations.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20190711141621_MeasurementTool_ManufacturerPartNumber")]
    public partial class MeasurementTool_ManufacturerPartNumber : Migration
    {
        /// <summary>
        /// ManufacturerPartNumber is missing from the INSERT list and has no default, so every
        /// copied row starts with NULL in the new column. For example, a tool with Id 7 and
        /// SerialNumber X1 comes back as Id 7, SerialNumber X1, ManufacturerPartNumber NULL. SQLite
        /// deletes a table's sqlite_sequence row when the table is dropped, and inserting explicit
        /// Ids then moves the counter up to the largest Id copied. After the rebuild, new rows are
        /// numbered from that largest surviving Id plus one. The rebuilt table is declared with
        /// every column it had before, so the reverse rebuild in Down still finds all of them.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Foreign keys are switched off first so that dropping MeasurementTool and
            // re-inserting rows does not run the ON DELETE CASCADE or constraint checks. They are
            // switched back on only as the last statement. CREATE TABLE ... AS SELECT copies data
            // only, with no key, constraints or indexes, so the real table is rebuilt from the
            // column list below. The indexes are recreated at the end because dropping a table
            // drops its indexes. The name sqlitestudio_temp_table must not already exist, or the
            // first CREATE fails. Id is copied explicitly, so rows that other tables refer to keep
            // their keys. The new column is declared as TEXT, so SQLite gives it TEXT affinity
            // and a value such as 00123 that looks like a number is stored as written, not as
            // the integer 123. The INSERT column list and the SELECT list must stay in
            // the same order, one for one.
            migrationBuilder.Sql(@"PRAGMA foreign_keys = 0;

CREATE TABLE sqlitestudio_temp_table AS SELECT *
                                          FROM MeasurementTool;

DROP TABLE MeasurementTool;

CREATE TABLE MeasurementTool (
    UniqueId               BLOB    NOT NULL,
    Id                     INTEGER NOT NULL
                                   CONSTRAINT PK_MeasurementTool PRIMARY KEY AUTOINCREMENT,
    IsDirty                INTEGER NOT NULL,
    ToolId                 INTEGER,
    ServiceOrderItemId     INTEGER NOT NULL,
    IsAuxiliary            INTEGER NOT NULL,
    LastServiceDate        TEXT,
    NextServiceDate        TEXT,
    CalibratedBy           TEXT,
    CertificateNumber      TEXT,
    ToolName               TEXT,
    ToolTypeName           TEXT,
    ToolDescription        TEXT,
    Manufacturer           TEXT,
    SerialNumber           TEXT,
    AssetTag               TEXT,
    AssetUser              TEXT,
    ToolSite               TEXT,
    ToolRoom               TEXT,
    ToolStation            TEXT,
    ToolLocation           TEXT,
    IsLocallyAdded         INTEGER NOT NULL,
    DataVersion            BLOB,
    ManufacturerPartNumber TEXT,
    CONSTRAINT FK_MeasurementTool_ServiceOrderItem_ServiceOrderItemId FOREIGN KEY (
        ServiceOrderItemId
    )
    REFERENCES ServiceOrderItem (Id) ON DELETE CASCADE
);

INSERT INTO MeasurementTool (
                                UniqueId,
                                Id,
                                IsDirty,
                                ToolId,
                                ServiceOrderItemId,
                                IsAuxiliary,
                                LastServiceDate,
                                NextServiceDate,
                                CalibratedBy,
                                CertificateNumber,
                                ToolName,
                                ToolTypeName,
                                ToolDescription,
                                Manufacturer,
                                SerialNumber,
                                AssetTag,
                                AssetUser,
                                ToolSite,
                                ToolRoom,
                                ToolStation,
                                ToolLocation,
                                IsLocallyAdded,
                                DataVersion
                            )
                            SELECT UniqueId,
                                   Id,
                                   IsDirty,
                                   ToolId,
                                   ServiceOrderItemId,
                                   IsAuxiliary,
                                   LastServiceDate,
                                   NextServiceDate,
                                   CalibratedBy,
                                   CertificateNumber,
                                   ToolName,
                                   ToolTypeName,
                                   ToolDescription,
                                   Manufacturer,
                                   SerialNumber,
                                   AssetTag,
                                   AssetUser,
                                   ToolSite,
                                   ToolRoom,
                                   ToolStation,
                                   ToolLocation,
                                   IsLocallyAdded,
                                   DataVersion
                              FROM sqlitestudio_temp_table;

DROP TABLE sqlitestudio_temp_table;

CREATE INDEX IX_MeasurementTool_ServiceOrderItemId ON MeasurementTool (
    ""ServiceOrderItemId""
);

CREATE INDEX IX_ToolId ON MeasurementTool (
    ""ToolId""
);

PRAGMA foreign_keys = 1;
");
        }

        /// <summary>
        /// Down reverses Up by running the same copy, drop, recreate and refill sequence with the
        /// older column list. The scratch table made with SELECT * still holds
        /// ManufacturerPartNumber, but the INSERT does not name it. Its values are therefore lost
        /// when the scratch table is dropped. For example, a row holding part number PN-5 comes
        /// back with no such column at all. Running Up again afterwards gives that row NULL, not
        /// PN-5.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // This batch needs the scratch table name to be free, just as Up does. Up drops its
            // own scratch table before it finishes, so running Down straight after a completed Up
            // does not collide with it. The SELECT list may name only columns that exist in the
            // current table. Every column it names is one Up declares, so the refill works on a
            // table that Up produced. Up and Down create the same two indexes with the same names
            // and columns. After a round trip of Up then Down, the table therefore has the same
            // index names it had after Up, and it keeps the same foreign key with cascade delete
            // to ServiceOrderItem.
            migrationBuilder.Sql(@"PRAGMA foreign_keys = 0;

CREATE TABLE sqlitestudio_temp_table AS SELECT *
                                          FROM MeasurementTool;

DROP TABLE MeasurementTool;

CREATE TABLE MeasurementTool (
    UniqueId           BLOB    NOT NULL,
    Id                 INTEGER NOT NULL
                               CONSTRAINT PK_MeasurementTool PRIMARY KEY AUTOINCREMENT,
    IsDirty            INTEGER NOT NULL,
    ToolId             INTEGER,
    ServiceOrderItemId INTEGER NOT NULL,
    IsAuxiliary        INTEGER NOT NULL,
    LastServiceDate    TEXT,
    NextServiceDate    TEXT,
    CalibratedBy       TEXT,
    CertificateNumber  TEXT,
    ToolName           TEXT,
    ToolTypeName       TEXT,
    ToolDescription    TEXT,
    Manufacturer       TEXT,
    SerialNumber       TEXT,
    AssetTag           TEXT,
    AssetUser          TEXT,
    ToolSite           TEXT,
    ToolRoom           TEXT,
    ToolStation        TEXT,
    ToolLocation       TEXT,
    IsLocallyAdded     INTEGER NOT NULL,
    DataVersion        BLOB,
    CONSTRAINT FK_MeasurementTool_ServiceOrderItem_ServiceOrderItemId FOREIGN KEY (
        ServiceOrderItemId
    )
    REFERENCES ServiceOrderItem (Id) ON DELETE CASCADE
);

INSERT INTO MeasurementTool (
                                UniqueId,
                                Id,
                                IsDirty,
                                ToolId,
                                ServiceOrderItemId,
                                IsAuxiliary,
                                LastServiceDate,
                                NextServiceDate,
                                CalibratedBy,
                                CertificateNumber,
                                ToolName,
                                ToolTypeName,
                                ToolDescription,
                                Manufacturer,
                                SerialNumber,
                                AssetTag,
                                AssetUser,
                                ToolSite,
                                ToolRoom,
                                ToolStation,
                                ToolLocation,
                                IsLocallyAdded,
                                DataVersion
                            )
                            SELECT UniqueId,
                                   Id,
                                   IsDirty,
                                   ToolId,
                                   ServiceOrderItemId,
                                   IsAuxiliary,
                                   LastServiceDate,
                                   NextServiceDate,
                                   CalibratedBy,
                                   CertificateNumber,
                                   ToolName,
                                   ToolTypeName,
                                   ToolDescription,
                                   Manufacturer,
                                   SerialNumber,
                                   AssetTag,
                                   AssetUser,
                                   ToolSite,
                                   ToolRoom,
                                   ToolStation,
                                   ToolLocation,
                                   IsLocallyAdded,
                                   DataVersion
                              FROM sqlitestudio_temp_table;

DROP TABLE sqlitestudio_temp_table;

CREATE INDEX IX_MeasurementTool_ServiceOrderItemId ON MeasurementTool (
    ""ServiceOrderItemId""
);

CREATE INDEX IX_ToolId ON MeasurementTool (
    ""ToolId""
);

PRAGMA foreign_keys = 1;
");
        }
    }
}
