/*
 * Rebuilds the SQLite Specification table so that its columns carry the types and nullability
 * spelled out in the script, with ResolutionCount now a required decimal. Up runs one raw SQL
 * script: it copies every row to a scratch table, drops and recreates Specification with its keys
 * and cascading foreign keys to Parameter and Standard, copies the rows back, then drops the
 * scratch table. Foreign-key enforcement is switched off for the whole script and on again at the
 * end. Down does nothing, so rolling back leaves the rebuilt table in place.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Migrations.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20190703145303_Specification_ResolitionCount_Changes")]
    public partial class Specification_ResolitionCount_Changes : Migration
    {
        /// <summary>
        /// The whole table is rebuilt instead of altered in place, because SQLite's ALTER TABLE
        /// cannot change a column's type or NOT NULL constraint. Any existing row with a null
        /// ResolutionCount would make the INSERT fail on the new NOT NULL constraint.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // CREATE TABLE AS SELECT copies only the data, so it serves as plain row storage. Id
            // is copied explicitly, which keeps the same key values that rows in other tables may
            // point to. Dropping Specification also drops its indexes, so the script creates both
            // foreign-key indexes again after the copy.
            migrationBuilder.Sql(
                "PRAGMA foreign_keys = 0;\r\n\r\nCREATE TABLE sqlitestudio_temp_table AS SELECT *\r\n                                          FROM Specification;\r\n\r\nDROP TABLE Specification;\r\n\r\nCREATE TABLE Specification (\r\n    UniqueId          BLOB            NOT NULL,\r\n    Id                INTEGER         NOT NULL\r\n                                      CONSTRAINT PK_Specification PRIMARY KEY AUTOINCREMENT,\r\n    IsDirty           INTEGER         NOT NULL,\r\n    RangeMin          DECIMAL (18, 6),\r\n    RangeMax          DECIMAL (18, 6),\r\n    ToleranceType     INTEGER         NOT NULL,\r\n    PrecisionType     INTEGER         NOT NULL,\r\n    Minimum           DECIMAL (18, 6),\r\n    Maximum           DECIMAL (18, 6),\r\n    Resolution        DECIMAL (18, 6),\r\n    ResolutionCount   DECIMAL (18, 6) NOT NULL,\r\n    FunctionName      TEXT,\r\n    ParameterId       INTEGER         NOT NULL,\r\n    StandardId        INTEGER         NOT NULL,\r\n    SpecificationName TEXT,\r\n    DisplayOrder      INTEGER         NOT NULL,\r\n    Precision         DECIMAL (18, 6),\r\n    AsPercentOfRange  INTEGER         NOT NULL,\r\n    DataVersion       BLOB,\r\n    CONSTRAINT FK_Specification_Parameter_ParameterId FOREIGN KEY (\r\n        ParameterId\r\n    )\r\n    REFERENCES Parameter (Id) ON DELETE CASCADE,\r\n    CONSTRAINT FK_Specification_Standard_StandardId FOREIGN KEY (\r\n        StandardId\r\n    )\r\n    REFERENCES Standard (Id) ON DELETE CASCADE\r\n);\r\n\r\nINSERT INTO Specification (\r\n                              UniqueId,\r\n                              Id,\r\n                              IsDirty,\r\n                              RangeMin,\r\n                              RangeMax,\r\n                              ToleranceType,\r\n                              PrecisionType,\r\n                              Minimum,\r\n                              Maximum,\r\n                              Resolution,\r\n                              ResolutionCount,\r\n                              FunctionName,\r\n                              ParameterId,\r\n                              StandardId,\r\n                              SpecificationName,\r\n                              DisplayOrder,\r\n                              Precision,\r\n                              AsPercentOfRange,\r\n                              DataVersion\r\n                          )\r\n                          SELECT UniqueId,\r\n                                 Id,\r\n                                 IsDirty,\r\n                                 RangeMin,\r\n                                 RangeMax,\r\n                                 ToleranceType,\r\n                                 PrecisionType,\r\n                                 Minimum,\r\n                                 Maximum,\r\n                                 Resolution,\r\n                                 ResolutionCount,\r\n                                 FunctionName,\r\n                                 ParameterId,\r\n                                 StandardId,\r\n                                 SpecificationName,\r\n                                 DisplayOrder,\r\n                                 Precision,\r\n                                 AsPercentOfRange,\r\n                                 DataVersion\r\n                            FROM sqlitestudio_temp_table;\r\n\r\nDROP TABLE sqlitestudio_temp_table;\r\n\r\nCREATE INDEX IX_Specification_ParameterId ON Specification (\r\n    \"ParameterId\"\r\n);\r\n\r\nCREATE INDEX IX_Specification_StandardId ON Specification (\r\n    \"StandardId\"\r\n);\r\n\r\nPRAGMA foreign_keys = 1;\r\n");
        }

        /// <summary>
        /// This migration has no reverse step. A rollback past it keeps the new table definition
        /// and all its rows as they are.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {

        }
    }
}
