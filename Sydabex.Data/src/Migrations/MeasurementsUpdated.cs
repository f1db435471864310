/*
 * Entity Framework Core migration for a SQLite database that adds a nullable ExcelFormName text
 * column to MeasurementSet and then rebuilds the MeasurementTool table with raw SQL. The rebuild
 * copies every row into a temporary table, drops MeasurementTool, recreates it with its full
 * column list, keys and defaults, copies the rows back by column name, and recreates both indexes.
 * Foreign key enforcement is switched off for the rebuild and back on at the end. Reverting the
 * migration makes no schema change.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

#nullable disable

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20221118131212_MeasurementsUpdated")]
    public partial class MeasurementsUpdated : Migration
    {
        /// <summary>
        /// Runs the column addition first and the table rebuild second when migrating forward.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // SQLite can append a nullable column in place, so existing MeasurementSet rows simply
            // read NULL here and no copy is needed.
            migrationBuilder.AddColumn<string>(
                name: "ExcelFormName",
                table: "MeasurementSet",
                nullable: true);

            migrationBuilder.Sql(@"PRAGMA foreign_keys = 0;

CREATE TABLE sqlitestudio_temp_table AS SELECT *
                                          FROM MeasurementTool;

DROP TABLE MeasurementTool;

CREATE TABLE MeasurementTool (
    UniqueId               BLOB    NOT NULL,
    Id                     INTEGER NOT NULL
                                   CONSTRAINT PK_MeasurementTool PRIMARY KEY AUTOINCREMENT,
    IsDirty                INTEGER NOT NULL,
    ToolId                 INTEGER CONSTRAINT FK_MeasurementTool_Tool_ToolId REFERENCES Tool (Id) ON DELETE SET NULL,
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
    EquipmentId            TEXT,
    UpdatedOnUtc           TEXT    NOT NULL
                                   DEFAULT '0001-01-01 00:00:00',
    CreatedOnUtc           TEXT    NOT NULL
                                   DEFAULT '0001-01-01 00:00:00',
    MainMeasurementToolId  INTEGER REFERENCES MeasurementTool (Id) ON DELETE NO ACTION,
    MeasurementToolType    INTEGER NOT NULL
                                   DEFAULT 0,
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
                                DataVersion,
                                ManufacturerPartNumber,
                                EquipmentId,
                                UpdatedOnUtc,
                                CreatedOnUtc,
                                MainMeasurementToolId,
                                MeasurementToolType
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
                                   DataVersion,
                                   ManufacturerPartNumber,
                                   EquipmentId,
                                   UpdatedOnUtc,
                                   CreatedOnUtc,
                                   MainMeasurementToolId,
                                   MeasurementToolType
                              FROM sqlitestudio_temp_table;

DROP TABLE sqlitestudio_temp_table;

CREATE INDEX IX_MeasurementTool_ServiceOrderItemId ON MeasurementTool (
    ""ServiceOrderItemId""
);

            CREATE INDEX IX_ToolId ON MeasurementTool(
                ""ToolId""
            );

            PRAGMA foreign_keys = 1;
            ", suppressTransaction: true);
        }

        /// <summary>
        /// Reverting this migration leaves both the added column and the rebuilt table in place.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
