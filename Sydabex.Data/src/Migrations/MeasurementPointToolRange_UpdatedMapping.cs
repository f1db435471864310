/*
 * Rebuilds the SQLite table MeasurementPointToolRange with a new column list, key and foreign
 * keys. It copies the rows out, drops the table, recreates it and copies the rows back, because
 * SQLite's ALTER TABLE cannot change existing column definitions or constraints. Up runs the whole
 * sequence as one raw SQL batch and keeps every row, including its Id. Down is empty, so reverting
 * this migration leaves the rebuilt table in place. The migration is bound to DatabaseContext and
 * placed among the others by the timestamped id in its Migration attribute.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Sydabex.Data.Persistence.Context;
using Microsoft.EntityFrameworkCore.Migrations;
#nullable disable

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20230213133358_MeasurementPointToolRange_UpdatedMapping")]
    public partial class MeasurementPointToolRange_UpdatedMapping : Migration
	{
		/// <summary>
		/// Applies the rebuild. Its only step is the SQL batch below, so the new schema comes from
		/// that text and not from migration builder calls, and the EF model snapshot must agree
		/// with it separately.
		/// </summary>
		protected override void Up(MigrationBuilder migrationBuilder)
		{
			migrationBuilder.Sql(@"
PRAGMA foreign_keys = 0;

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
    REFERENCES ToolRange (Id) ON DELETE CASCADE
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

            PRAGMA foreign_keys = 1; ", suppressTransaction: true);
		}

		/// <summary>
		/// Left empty, so rolling back only removes this migration from the history and the table
		/// keeps the schema that Up created.
		/// </summary>
		protected override void Down(MigrationBuilder migrationBuilder)
		{
		}
	}
}
