/*
 * Rebuilds the SQLite MeasurementField table so that it gains a nullable MeasurementPointId column
 * tied to MeasurementPoint, while keeping every existing row. Entity Framework Core runs Up when
 * it applies this migration to a DatabaseContext database, and the DbContext and Migration
 * attributes bind the class to that context and to its migration identifier. The work is a single
 * raw SQL script that copies the rows out, recreates the table with the new column and constraint,
 * and copies the rows back.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

#nullable disable

namespace Sydabex.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DatabaseContext))]
    [Migration("20230224103420_MeasurementField_PointIdAdded")]
    public partial class MeasurementField_PointIdAdded : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.Sql($@"PRAGMA foreign_keys = 0;

CREATE TABLE sqlitestudio_temp_table AS SELECT *
                                          FROM MeasurementField;

DROP TABLE MeasurementField;

CREATE TABLE MeasurementField (
    UniqueId           BLOB    NOT NULL,
    Id                 INTEGER NOT NULL
                               CONSTRAINT PK_MeasurementField PRIMARY KEY AUTOINCREMENT,
    IsDirty            INTEGER NOT NULL,
    Name               TEXT,
    Type               INTEGER NOT NULL,
    Width              INTEGER NOT NULL,
    Value              TEXT,
    DefaultValue       TEXT,
    ValidValues        TEXT,
    IsRequired         INTEGER NOT NULL,
    LineBreakAfter     INTEGER NOT NULL,
    FieldId            TEXT,
    DisplayOrder       INTEGER NOT NULL,
    Visibility         INTEGER NOT NULL,
    MeasurementSetId   INTEGER NOT NULL,
    DataVersion        BLOB,
    IsLocallyAdded     INTEGER NOT NULL,
    LinkedAttribute    TEXT,
    OriginalValue      TEXT,
    UpdatedOnUtc       TEXT    NOT NULL
                               DEFAULT '0001-01-01 00:00:00',
    CreatedOnUtc       TEXT    NOT NULL
                               DEFAULT '0001-01-01 00:00:00',
    Static             INTEGER NOT NULL
                               DEFAULT 0,
    MeasurementPointId INTEGER,
    CONSTRAINT FK_MeasurementField_MeasurementSet_MeasurementSetId FOREIGN KEY (
        MeasurementSetId
    )
    REFERENCES MeasurementSet (Id) ON DELETE CASCADE,
    CONSTRAINT FK_MeasurementField_MeasurementPoint_MeasurementPointId FOREIGN KEY (
        MeasurementPointId
    )
    REFERENCES MeasurementPoint (Id) ON DELETE CASCADE
);

INSERT INTO MeasurementField (
                                 UniqueId,
                                 Id,
                                 IsDirty,
                                 Name,
                                 Type,
                                 Width,
                                 Value,
                                 DefaultValue,
                                 ValidValues,
                                 IsRequired,
                                 LineBreakAfter,
                                 FieldId,
                                 DisplayOrder,
                                 Visibility,
                                 MeasurementSetId,
                                 DataVersion,
                                 IsLocallyAdded,
                                 LinkedAttribute,
                                 OriginalValue,
                                 UpdatedOnUtc,
                                 CreatedOnUtc,
                                 Static
                             )
                             SELECT UniqueId,
                                    Id,
                                    IsDirty,
                                    Name,
                                    Type,
                                    Width,
                                    Value,
                                    DefaultValue,
                                    ValidValues,
                                    IsRequired,
                                    LineBreakAfter,
                                    FieldId,
                                    DisplayOrder,
                                    Visibility,
                                    MeasurementSetId,
                                    DataVersion,
                                    IsLocallyAdded,
                                    LinkedAttribute,
                                    OriginalValue,
                                    UpdatedOnUtc,
                                    CreatedOnUtc,
                                    Static
                               FROM sqlitestudio_temp_table;

DROP TABLE sqlitestudio_temp_table;

CREATE INDEX IX_MeasurementField_MeasurementSetId ON MeasurementField (
    ""MeasurementSetId""
);

            PRAGMA foreign_keys = 1; ", true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
