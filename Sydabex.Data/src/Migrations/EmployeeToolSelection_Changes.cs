/*
 * Rebuilds the SQLite table EmployeeToolSelection through Entity Framework Core migrations, using
 * a copy, drop, recreate, copy back and reindex sequence because SQLite cannot add or drop a
 * foreign key on an existing table. Up and Down run the same raw SQL batch. They differ only in
 * whether AssetId references Asset: Up leaves the reference out, and Down restores it with ON
 * DELETE SET NULL. Foreign key enforcement is switched off at the start of each batch and back on
 * at its end, so the rows moved in between are not checked.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20200916065635_EmployeeToolSelection_Changes")]
    public partial class EmployeeToolSelection_Changes : Migration
    {
        /// <summary>
        /// Removes the AssetId foreign key but keeps its index, so deleting an Asset row leaves
        /// AssetId values in place. Indexes are recreated after the copy because dropping a table
        /// drops its indexes, so a duplicate row fails at CREATE UNIQUE INDEX rather than at the
        /// INSERT. SQLite treats NULLs as distinct in that unique index. Two rows with ToolId 5,
        /// EmployeeId 7, IsPrimaryTool 1 and a NULL ParameterId are both accepted, but the same two
        /// rows with ParameterId 3 are not.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.Sql(@"PRAGMA foreign_keys = 0;

CREATE TABLE sqlitestudio_temp_table AS SELECT *
FROM EmployeeToolSelection;

DROP TABLE EmployeeToolSelection;

CREATE TABLE EmployeeToolSelection (
  UniqueId        BLOB    NOT NULL,
  Id              INTEGER NOT NULL
                          CONSTRAINT PK_EmployeeToolSelection PRIMARY KEY AUTOINCREMENT,
  IsDirty         INTEGER NOT NULL,
  EmployeeId      INTEGER NOT NULL,
  ToolId          INTEGER NOT NULL,
  ParameterId     INTEGER,
  IsPrimaryTool   INTEGER NOT NULL,
  IsAuxiliaryTool INTEGER NOT NULL,
  SelectionScope  INTEGER NOT NULL,
  AssetId         INTEGER,
  ServiceOrderId  INTEGER,
  IsLocallyAdded  INTEGER NOT NULL,
  SessionToken    TEXT,
  SelectionDate   TEXT,
  DataVersion     BLOB,
  CONSTRAINT FK_EmployeeToolSelection_Employee_EmployeeId FOREIGN KEY (
    EmployeeId
  )
  REFERENCES Employee (Id) ON DELETE CASCADE,
  CONSTRAINT FK_EmployeeToolSelection_Parameter_ParameterId FOREIGN KEY (
    ParameterId
  )
  REFERENCES Parameter (Id) ON DELETE SET NULL,
  CONSTRAINT FK_EmployeeToolSelection_ServiceOrder_ServiceOrderId FOREIGN KEY (
    ServiceOrderId
  )
  REFERENCES ServiceOrder (Id) ON DELETE SET NULL,
  CONSTRAINT FK_EmployeeToolSelection_Tool_ToolId FOREIGN KEY (
    ToolId
  )
  REFERENCES Tool (Id) ON DELETE CASCADE
);

INSERT INTO EmployeeToolSelection (
                                    UniqueId,
                                    Id,
                                    IsDirty,
                                    EmployeeId,
                                    ToolId,
                                    ParameterId,
                                    IsPrimaryTool,
                                    IsAuxiliaryTool,
                                    SelectionScope,
                                    AssetId,
                                    ServiceOrderId,
                                    IsLocallyAdded,
                                    SessionToken,
                                    SelectionDate,
                                    DataVersion
                                  )
                                  SELECT UniqueId,
                                         Id,
                                         IsDirty,
                                         EmployeeId,
                                         ToolId,
                                         ParameterId,
                                         IsPrimaryTool,
                                         IsAuxiliaryTool,
                                         SelectionScope,
                                         AssetId,
                                         ServiceOrderId,
                                         IsLocallyAdded,
                                         SessionToken,
                                         SelectionDate,
                                         DataVersion
                                  FROM sqlitestudio_temp_table;

DROP TABLE sqlitestudio_temp_table;

CREATE INDEX IX_EmployeeToolSelection_AssetId ON EmployeeToolSelection (
  ""AssetId""
);

CREATE INDEX IX_EmployeeToolSelection_EmployeeId ON EmployeeToolSelection (
  ""EmployeeId""
);

CREATE INDEX IX_EmployeeToolSelection_ParameterId ON EmployeeToolSelection (
  ""ParameterId""
);

CREATE INDEX IX_EmployeeToolSelection_SelectionScope ON EmployeeToolSelection (
  ""SelectionScope""
);

CREATE INDEX IX_EmployeeToolSelection_ServiceOrderId ON EmployeeToolSelection (
  ""ServiceOrderId""
);

CREATE UNIQUE INDEX IX_EmployeeToolSelection_ToolId_EmployeeId_ParameterId_IsPrimaryTool ON EmployeeToolSelection (
  ""ToolId"",
  ""EmployeeId"",
  ""ParameterId"",
  ""IsPrimaryTool""
);

PRAGMA foreign_keys = 1;", true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // This script is identical to Up apart from the added
            // FK_EmployeeToolSelection_Asset_AssetId constraint. Any change to the columns or
            // indexes must be made in both scripts. The temporary table name rule and the matching
            // column order apply here too. As in Up, this call passes the flag that
            // suppresses the transaction.
            migrationBuilder.Sql(@"PRAGMA foreign_keys = 0;

CREATE TABLE sqlitestudio_temp_table AS SELECT *
FROM EmployeeToolSelection;

DROP TABLE EmployeeToolSelection;

CREATE TABLE EmployeeToolSelection (
  UniqueId        BLOB    NOT NULL,
  Id              INTEGER NOT NULL
                          CONSTRAINT PK_EmployeeToolSelection PRIMARY KEY AUTOINCREMENT,
  IsDirty         INTEGER NOT NULL,
  EmployeeId      INTEGER NOT NULL,
  ToolId          INTEGER NOT NULL,
  ParameterId     INTEGER,
  IsPrimaryTool   INTEGER NOT NULL,
  IsAuxiliaryTool INTEGER NOT NULL,
  SelectionScope  INTEGER NOT NULL,
  AssetId         INTEGER,
  ServiceOrderId  INTEGER,
  IsLocallyAdded  INTEGER NOT NULL,
  SessionToken    TEXT,
  SelectionDate   TEXT,
  DataVersion     BLOB,
  CONSTRAINT FK_EmployeeToolSelection_Employee_EmployeeId FOREIGN KEY (
    EmployeeId
  )
  REFERENCES Employee (Id) ON DELETE CASCADE,
  CONSTRAINT FK_EmployeeToolSelection_Parameter_ParameterId FOREIGN KEY (
    ParameterId
  )
  REFERENCES Parameter (Id) ON DELETE SET NULL,
  CONSTRAINT FK_EmployeeToolSelection_ServiceOrder_ServiceOrderId FOREIGN KEY (
    ServiceOrderId
  )
  REFERENCES ServiceOrder (Id) ON DELETE SET NULL,
  CONSTRAINT FK_EmployeeToolSelection_Tool_ToolId FOREIGN KEY (
    ToolId
  )
  REFERENCES Tool (Id) ON DELETE CASCADE,
  CONSTRAINT FK_EmployeeToolSelection_Asset_AssetId FOREIGN KEY (
    AssetId
  )
  REFERENCES Asset (Id) ON DELETE SET NULL
);

INSERT INTO EmployeeToolSelection (
                                    UniqueId,
                                    Id,
                                    IsDirty,
                                    EmployeeId,
                                    ToolId,
                                    ParameterId,
                                    IsPrimaryTool,
                                    IsAuxiliaryTool,
                                    SelectionScope,
                                    AssetId,
                                    ServiceOrderId,
                                    IsLocallyAdded,
                                    SessionToken,
                                    SelectionDate,
                                    DataVersion
                                  )
                                  SELECT UniqueId,
                                         Id,
                                         IsDirty,
                                         EmployeeId,
                                         ToolId,
                                         ParameterId,
                                         IsPrimaryTool,
                                         IsAuxiliaryTool,
                                         SelectionScope,
                                         AssetId,
                                         ServiceOrderId,
                                         IsLocallyAdded,
                                         SessionToken,
                                         SelectionDate,
                                         DataVersion
                                  FROM sqlitestudio_temp_table;

DROP TABLE sqlitestudio_temp_table;

CREATE INDEX IX_EmployeeToolSelection_AssetId ON EmployeeToolSelection (
  ""AssetId""
);

CREATE INDEX IX_EmployeeToolSelection_EmployeeId ON EmployeeToolSelection (
  ""EmployeeId""
);

CREATE INDEX IX_EmployeeToolSelection_ParameterId ON EmployeeToolSelection (
  ""ParameterId""
);

CREATE INDEX IX_EmployeeToolSelection_SelectionScope ON EmployeeToolSelection (
  ""SelectionScope""
);

CREATE INDEX IX_EmployeeToolSelection_ServiceOrderId ON EmployeeToolSelection (
  ""ServiceOrderId""
);

CREATE UNIQUE INDEX IX_EmployeeToolSelection_ToolId_EmployeeId_ParameterId_IsPrimaryTool ON EmployeeToolSelection (
  ""ToolId"",
  ""EmployeeId"",
  ""ParameterId"",
  ""IsPrimaryTool""
);

PRAGMA foreign_keys = 1;", true);
        }
    }
}
