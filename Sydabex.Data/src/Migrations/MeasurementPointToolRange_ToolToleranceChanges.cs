/*
 * Rebuilds the SQLite table MeasurementPointToolRange under a new column definition while keeping
 * its rows. Up copies every row into a temporary table and drops the original. It then creates the
 * table again with its keys and foreign keys, copies the rows back column by column, and drops the
 * temporary table. Because the indexes are lost with the dropped table, it recreates them
 * afterwards. The attributes tie the migration to DatabaseContext and give the identifier EF Core
 * records in its migrations history.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

#nullable disable

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20230124111548_MeasurementPointToolRange_ToolToleranceChanges")]
    public partial class MeasurementPointToolRange_ToolToleranceChanges : Migration
    {
        /// <summary>
        /// Runs the whole rebuild as one raw SQL batch, since SQLite's ALTER TABLE cannot change
        /// the definition of existing columns or constraints in place.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.Sql(@"PRAGMA foreign_keys = 0;

CREATE TABLE sqlitestudio_temp_table AS SELECT *
                                          FROM MeasurementPointToolRange;

DROP TABLE MeasurementPointToolRange;

CREATE TABLE MeasurementPointToolRange (
    Id                   INTEGER         NOT NULL
                                         CONSTRAINT PK_MeasurementPointToolRange PRIMARY KEY AUTOINCREMENT,
    UniqueId             BLOB            NOT NULL,
    IsDirty              INTEGER         NOT NULL,
    MeasurementPointId   INTEGER         NOT NULL,
    MeasurementToolType  INTEGER         NOT NULL,
    ToolRangeId          INTEGER         NOT NULL,
    ToolResolution       DECIMAL (21, 9),
    ToolRangeMin         DECIMAL (18, 9),
    ToolRangeMax         DECIMAL (18, 9),
    ToolUncertainty      DECIMAL (18, 9),
    ToolToleranceType    INTEGER         NOT NULL,
    ToolToleranceMode    INTEGER         NOT NULL,
    ToolToleranceUnit    INTEGER         NOT NULL,
    UseErrorCorrection   INTEGER         NOT NULL,
    TransformationType   INTEGER         NOT NULL,
    ToolToleranceMin     DECIMAL (21, 9),
    ToolToleranceMax     DECIMAL (21, 9),
    ToolPrecision        DECIMAL (21, 9),
    ToolResolutionCount  DECIMAL (21, 9) NOT NULL,
    ToolPrecisionFormula TEXT,
    CreatedOnUtc         TEXT            NOT NULL,
    UpdatedOnUtc         TEXT            NOT NULL,
    DataVersion          BLOB,
    IsLocallyAdded       INTEGER         NOT NULL,
    CONSTRAINT FK_MeasurementPointToolRange_MeasurementPoint_MeasurementPointId FOREIGN KEY (
        MeasurementPointId
    )
    REFERENCES MeasurementPoint (Id) ON DELETE CASCADE,
    CONSTRAINT FK_MeasurementPointToolRange_ToolRange_ToolRangeId FOREIGN KEY (
        ToolRangeId
    )
    REFERENCES ToolRange (Id) ON DELETE RESTRICT
);

INSERT INTO MeasurementPointToolRange (
                                          Id,
                                          UniqueId,
                                          IsDirty,
                                          MeasurementPointId,
                                          MeasurementToolType,
                                          ToolRangeId,
                                          ToolResolution,
                                          ToolRangeMin,
                                          ToolRangeMax,
                                          ToolUncertainty,
                                          ToolToleranceType,
                                          ToolToleranceMode,
                                          ToolToleranceUnit,
                                          UseErrorCorrection,
                                          TransformationType,
                                          ToolToleranceMin,
                                          ToolToleranceMax,
                                          ToolPrecision,
                                          ToolResolutionCount,
                                          ToolPrecisionFormula,
                                          CreatedOnUtc,
                                          UpdatedOnUtc,
                                          DataVersion,
                                          IsLocallyAdded
                                      )
                                      SELECT Id,
                                             UniqueId,
                                             IsDirty,
                                             MeasurementPointId,
                                             MeasurementToolType,
                                             ToolRangeId,
                                             ToolResolution,
                                             ToolRangeMin,
                                             ToolRangeMax,
                                             ToolUncertainty,
                                             ToolToleranceType,
                                             ToolToleranceMode,
                                             ToolToleranceUnit,
                                             UseErrorCorrection,
                                             TransformationType,
                                             ToolToleranceMin,
                                             ToolToleranceMax,
                                             ToolPrecision,
                                             ToolResolutionCount,
                                             ToolPrecisionFormula,
                                             CreatedOnUtc,
                                             UpdatedOnUtc,
                                             DataVersion,
                                             IsLocallyAdded
                                        FROM sqlitestudio_temp_table;

DROP TABLE sqlitestudio_temp_table;

CREATE INDEX IX_MeasurementPointToolRange_MeasurementPointId ON MeasurementPointToolRange (
    ""MeasurementPointId""
);

            CREATE INDEX IX_MeasurementPointToolRange_ToolRangeId ON MeasurementPointToolRange(
                ""ToolRangeId""
            );

            PRAGMA foreign_keys = 1;
            ", true);
        }

        /// <summary>
        /// Makes no schema change, so rolling back past this migration leaves the rebuilt table as
        /// Up created it.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
