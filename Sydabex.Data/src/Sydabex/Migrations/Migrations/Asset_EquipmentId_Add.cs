/*
 * Adds a nullable text column named EquipmentId, with its own index, to the SQLite Asset table,
 * and can take it away again. SQLite cannot add columns and constraints in place here, so both
 * directions rebuild the whole table. Each direction copies the rows to a scratch table, drops
 * Asset, recreates it with every column and foreign key spelled out, copies the rows back, drops
 * the scratch table and recreates the indexes. The attributes on the class tie it to
 * DatabaseContext and give it the migration identifier that the Entity Framework Core migration
 * history uses to order it. Up and Down are only called by the migrations runner, one per apply or
 * revert.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Migrations.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20190717152004_Asset_EquipmentId_Add")]
    public partial class Asset_EquipmentId_Add : Migration
    {
        /// <summary>
        /// Applies the schema change by running one raw SQL script through migrationBuilder.Sql.
        /// Nothing here goes through the model-based operations, so the model snapshot must
        /// separately describe EquipmentId for later migrations to compare correctly. The script is
        /// order-dependent: the scratch copy must exist before Asset is dropped, and the indexes
        /// can only be created once the new Asset exists. If a table called sqlitestudio_temp_table
        /// is already present, the first CREATE fails. In that case nothing after it runs.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Foreign-key enforcement is switched off around the rebuild so that dropping and
            // refilling Asset does not run the declared checks or ON DELETE actions, and it is
            // switched back on at the end. CREATE TABLE ... AS SELECT copies only data, not keys,
            // constraints or indexes. Dropping Asset also removes its indexes, which is why every
            // index is recreated after the copy. Id is copied explicitly, so each row keeps its
            // primary key; an asset with Id 7 comes back as Id 7. EquipmentId is absent from the
            // INSERT column list, so it is NULL for every existing row. The doubled quotes in this
            // verbatim string become single double quotes, which quote the indexed column names
            // for SQLite.
            migrationBuilder.Sql(@"PRAGMA foreign_keys = 0;

CREATE TABLE sqlitestudio_temp_table AS SELECT *
                                          FROM Asset;

DROP TABLE Asset;

CREATE TABLE Asset (
    UniqueId              BLOB    NOT NULL,
    Id                    INTEGER NOT NULL
                                  CONSTRAINT PK_Asset PRIMARY KEY AUTOINCREMENT,
    IsDirty               INTEGER NOT NULL,
    ParentAssetId         INTEGER,
    SiteId                INTEGER NOT NULL,
    ProductId             INTEGER NOT NULL,
    AssetPoolId           INTEGER,
    LifeSpanMonths        INTEGER,
    SerialNumber          TEXT,
    AssetTag              TEXT,
    AssetUser             TEXT,
    Location              TEXT,
    ImagePath             TEXT,
    SalvageValue          TEXT,
    PurchaseCost          TEXT,
    DepreciationBasis     TEXT,
    DepreciationMethod    INTEGER NOT NULL,
    RetirmentDate         TEXT,
    PurchaseDate          TEXT,
    ActivationDate        TEXT,
    SuppressWarrantyAlert INTEGER NOT NULL,
    RetirmentReason       TEXT,
    DocumentNumber        TEXT,
    DocumentSection       TEXT,
    Criticality           TEXT,
    LegacyIdentifier      TEXT,
    Condition             TEXT,
    Class                 TEXT,
    Barcode               TEXT,
    Notes                 TEXT,
    StandardId            INTEGER,
    HasImage              INTEGER NOT NULL,
    EnvironmentId         INTEGER,
    CustodianId           INTEGER,
    CreatedByCompanyId    INTEGER,
    CreatedById           INTEGER,
    DepartmentId          INTEGER,
    StationId             INTEGER,
    AssetName             TEXT,
    AssetDescription      TEXT,
    AssetMaker            TEXT,
    RecordType            INTEGER NOT NULL,
    ChildrenCount         INTEGER NOT NULL,
    DataVersion           BLOB,
    IsLocallyAdded        INTEGER NOT NULL,
    EquipmentId           TEXT,
    CONSTRAINT FK_Asset_AssetPool_AssetPoolId FOREIGN KEY (
        AssetPoolId
    )
    REFERENCES AssetPool (Id) ON DELETE SET NULL,
    CONSTRAINT FK_Asset_Employee_CustodianId FOREIGN KEY (
        CustodianId
    )
    REFERENCES Employee (Id) ON DELETE SET NULL,
    CONSTRAINT FK_Asset_Department_DepartmentId FOREIGN KEY (
        DepartmentId
    )
    REFERENCES Department (Id) ON DELETE SET NULL,
    CONSTRAINT FK_Asset_Environment_EnvironmentId FOREIGN KEY (
        EnvironmentId
    )
    REFERENCES Environment (Id) ON DELETE SET NULL,
    CONSTRAINT FK_Asset_Product_ProductId FOREIGN KEY (
        ProductId
    )
    REFERENCES Product (Id) ON DELETE CASCADE,
    CONSTRAINT FK_Asset_Site_SiteId FOREIGN KEY (
        SiteId
    )
    REFERENCES Site (Id) ON DELETE CASCADE,
    CONSTRAINT FK_Asset_Station_StationId FOREIGN KEY (
        StationId
    )
    REFERENCES Station (Id) ON DELETE SET NULL
);

INSERT INTO Asset (
                      UniqueId,
                      Id,
                      IsDirty,
                      ParentAssetId,
                      SiteId,
                      ProductId,
                      AssetPoolId,
                      LifeSpanMonths,
                      SerialNumber,
                      AssetTag,
                      AssetUser,
                      Location,
                      ImagePath,
                      SalvageValue,
                      PurchaseCost,
                      DepreciationBasis,
                      DepreciationMethod,
                      RetirmentDate,
                      PurchaseDate,
                      ActivationDate,
                      SuppressWarrantyAlert,
                      RetirmentReason,
                      DocumentNumber,
                      DocumentSection,
                      Criticality,
                      LegacyIdentifier,
                      Condition,
                      Class,
                      Barcode,
                      Notes,
                      StandardId,
                      HasImage,
                      EnvironmentId,
                      CustodianId,
                      CreatedByCompanyId,
                      CreatedById,
                      DepartmentId,
                      StationId,
                      AssetName,
                      AssetDescription,
                      AssetMaker,
                      RecordType,
                      ChildrenCount,
                      DataVersion,
                      IsLocallyAdded
                  )
                  SELECT UniqueId,
                         Id,
                         IsDirty,
                         ParentAssetId,
                         SiteId,
                         ProductId,
                         AssetPoolId,
                         LifeSpanMonths,
                         SerialNumber,
                         AssetTag,
                         AssetUser,
                         Location,
                         ImagePath,
                         SalvageValue,
                         PurchaseCost,
                         DepreciationBasis,
                         DepreciationMethod,
                         RetirmentDate,
                         PurchaseDate,
                         ActivationDate,
                         SuppressWarrantyAlert,
                         RetirmentReason,
                         DocumentNumber,
                         DocumentSection,
                         Criticality,
                         LegacyIdentifier,
                         Condition,
                         Class,
                         Barcode,
                         Notes,
                         StandardId,
                         HasImage,
                         EnvironmentId,
                         CustodianId,
                         CreatedByCompanyId,
                         CreatedById,
                         DepartmentId,
                         StationId,
                         AssetName,
                         AssetDescription,
                         AssetMaker,
                         RecordType,
                         ChildrenCount,
                         DataVersion,
                         IsLocallyAdded
                    FROM sqlitestudio_temp_table;

DROP TABLE sqlitestudio_temp_table;

CREATE INDEX IX_Asset_AssetDescription ON Asset (
    ""AssetDescription""
);

CREATE INDEX IX_Asset_AssetName ON Asset (
    ""AssetName""
);

CREATE INDEX IX_Asset_AssetPoolId ON Asset (
    ""AssetPoolId""
);

CREATE INDEX IX_Asset_AssetTag ON Asset (
    ""AssetTag""
);

CREATE INDEX IX_Asset_AssetUser ON Asset (
    ""AssetUser""
);

CREATE INDEX IX_Asset_Condition ON Asset (
    ""Condition""
);

CREATE INDEX IX_Asset_Criticality ON Asset (
    ""Criticality""
);

CREATE INDEX IX_Asset_CustodianId ON Asset (
    ""CustodianId""
);

CREATE INDEX IX_Asset_DepartmentId ON Asset (
    ""DepartmentId""
);

CREATE INDEX IX_Asset_EnvironmentId ON Asset (
    ""EnvironmentId""
);

CREATE INDEX IX_Asset_LegacyIdentifier ON Asset (
    ""LegacyIdentifier""
);

CREATE INDEX IX_Asset_ProductId ON Asset (
    ""ProductId""
);

CREATE INDEX IX_Asset_PurchaseDate ON Asset (
    ""PurchaseDate""
);

CREATE INDEX IX_Asset_RetirmentDate ON Asset (
    ""RetirmentDate""
);

CREATE INDEX IX_Asset_SerialNumber ON Asset (
    ""SerialNumber""
);

CREATE INDEX IX_Asset_SiteId ON Asset (
    ""SiteId""
);

CREATE INDEX IX_Asset_StationId ON Asset (
    ""StationId""
);

CREATE INDEX IX_Asset_EquipmentId ON Asset (
    ""EquipmentId""
);

PRAGMA foreign_keys = 1;
");
        }

        /// <summary>
        /// Reverts the change by rebuilding Asset once more, this time with the same column list
        /// minus EquipmentId, and recreating every index except IX_Asset_EquipmentId. Any
        /// EquipmentId values written since Up ran are lost. Running Up again brings the column
        /// back empty, not with its old contents.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The scratch copy is taken with SELECT *, so it still holds EquipmentId. However, the
            // INSERT and SELECT lists name only the older columns, so those values stay in the
            // scratch table and vanish when it is dropped. The script uses escaped \r\n line
            // breaks and \" quotes instead of a verbatim string, but the statements otherwise
            // follow the same order as in Up. The false argument is suppressTransaction, so this
            // script runs inside the migration's transaction, just as Up's does through the
            // default.
            migrationBuilder.Sql("PRAGMA foreign_keys = 0;\r\n\r\nCREATE TABLE sqlitestudio_temp_table AS SELECT *\r\n                                          FROM Asset;\r\n\r\nDROP TABLE Asset;\r\n\r\nCREATE TABLE Asset (\r\n    UniqueId              BLOB    NOT NULL,\r\n    Id                    INTEGER NOT NULL\r\n                                  CONSTRAINT PK_Asset PRIMARY KEY AUTOINCREMENT,\r\n    IsDirty               INTEGER NOT NULL,\r\n    ParentAssetId         INTEGER,\r\n    SiteId                INTEGER NOT NULL,\r\n    ProductId             INTEGER NOT NULL,\r\n    AssetPoolId           INTEGER,\r\n    LifeSpanMonths        INTEGER,\r\n    SerialNumber          TEXT,\r\n    AssetTag              TEXT,\r\n    AssetUser             TEXT,\r\n    Location              TEXT,\r\n    ImagePath             TEXT,\r\n    SalvageValue          TEXT,\r\n    PurchaseCost          TEXT,\r\n    DepreciationBasis     TEXT,\r\n    DepreciationMethod    INTEGER NOT NULL,\r\n    RetirmentDate         TEXT,\r\n    PurchaseDate          TEXT,\r\n    ActivationDate        TEXT,\r\n    SuppressWarrantyAlert INTEGER NOT NULL,\r\n    RetirmentReason       TEXT,\r\n    DocumentNumber        TEXT,\r\n    DocumentSection       TEXT,\r\n    Criticality           TEXT,\r\n    LegacyIdentifier      TEXT,\r\n    Condition             TEXT,\r\n    Class                 TEXT,\r\n    Barcode               TEXT,\r\n    Notes                 TEXT,\r\n    StandardId            INTEGER,\r\n    HasImage              INTEGER NOT NULL,\r\n    EnvironmentId         INTEGER,\r\n    CustodianId           INTEGER,\r\n    CreatedByCompanyId    INTEGER,\r\n    CreatedById           INTEGER,\r\n    DepartmentId          INTEGER,\r\n    StationId             INTEGER,\r\n    AssetName             TEXT,\r\n    AssetDescription      TEXT,\r\n    AssetMaker            TEXT,\r\n    RecordType            INTEGER NOT NULL,\r\n    ChildrenCount         INTEGER NOT NULL,\r\n    DataVersion           BLOB,\r\n    IsLocallyAdded        INTEGER NOT NULL,\r\n    CONSTRAINT FK_Asset_AssetPool_AssetPoolId FOREIGN KEY (\r\n        AssetPoolId\r\n    )\r\n    REFERENCES AssetPool (Id) ON DELETE SET NULL,\r\n    CONSTRAINT FK_Asset_Employee_CustodianId FOREIGN KEY (\r\n        CustodianId\r\n    )\r\n    REFERENCES Employee (Id) ON DELETE SET NULL,\r\n    CONSTRAINT FK_Asset_Department_DepartmentId FOREIGN KEY (\r\n        DepartmentId\r\n    )\r\n    REFERENCES Department (Id) ON DELETE SET NULL,\r\n    CONSTRAINT FK_Asset_Environment_EnvironmentId FOREIGN KEY (\r\n        EnvironmentId\r\n    )\r\n    REFERENCES Environment (Id) ON DELETE SET NULL,\r\n    CONSTRAINT FK_Asset_Product_ProductId FOREIGN KEY (\r\n        ProductId\r\n    )\r\n    REFERENCES Product (Id) ON DELETE CASCADE,\r\n    CONSTRAINT FK_Asset_Site_SiteId FOREIGN KEY (\r\n        SiteId\r\n    )\r\n    REFERENCES Site (Id) ON DELETE CASCADE,\r\n    CONSTRAINT FK_Asset_Station_StationId FOREIGN KEY (\r\n        StationId\r\n    )\r\n    REFERENCES Station (Id) ON DELETE SET NULL\r\n);\r\n\r\nINSERT INTO Asset (\r\n                      UniqueId,\r\n                      Id,\r\n                      IsDirty,\r\n                      ParentAssetId,\r\n                      SiteId,\r\n                      ProductId,\r\n                      AssetPoolId,\r\n                      LifeSpanMonths,\r\n                      SerialNumber,\r\n                      AssetTag,\r\n                      AssetUser,\r\n                      Location,\r\n                      ImagePath,\r\n                      SalvageValue,\r\n                      PurchaseCost,\r\n                      DepreciationBasis,\r\n                      DepreciationMethod,\r\n                      RetirmentDate,\r\n                      PurchaseDate,\r\n                      ActivationDate,\r\n                      SuppressWarrantyAlert,\r\n                      RetirmentReason,\r\n                      DocumentNumber,\r\n                      DocumentSection,\r\n                      Criticality,\r\n                      LegacyIdentifier,\r\n                      Condition,\r\n                      Class,\r\n                      Barcode,\r\n                      Notes,\r\n                      StandardId,\r\n                      HasImage,\r\n                      EnvironmentId,\r\n                      CustodianId,\r\n                      CreatedByCompanyId,\r\n                      CreatedById,\r\n                      DepartmentId,\r\n                      StationId,\r\n                      AssetName,\r\n                      AssetDescription,\r\n                      AssetMaker,\r\n                      RecordType,\r\n                      ChildrenCount,\r\n                      DataVersion,\r\n                      IsLocallyAdded\r\n                  )\r\n                  SELECT UniqueId,\r\n                         Id,\r\n                         IsDirty,\r\n                         ParentAssetId,\r\n                         SiteId,\r\n                         ProductId,\r\n                         AssetPoolId,\r\n                         LifeSpanMonths,\r\n                         SerialNumber,\r\n                         AssetTag,\r\n                         AssetUser,\r\n                         Location,\r\n                         ImagePath,\r\n                         SalvageValue,\r\n                         PurchaseCost,\r\n                         DepreciationBasis,\r\n                         DepreciationMethod,\r\n                         RetirmentDate,\r\n                         PurchaseDate,\r\n                         ActivationDate,\r\n                         SuppressWarrantyAlert,\r\n                         RetirmentReason,\r\n                         DocumentNumber,\r\n                         DocumentSection,\r\n                         Criticality,\r\n                         LegacyIdentifier,\r\n                         Condition,\r\n                         Class,\r\n                         Barcode,\r\n                         Notes,\r\n                         StandardId,\r\n                         HasImage,\r\n                         EnvironmentId,\r\n                         CustodianId,\r\n                         CreatedByCompanyId,\r\n                         CreatedById,\r\n                         DepartmentId,\r\n                         StationId,\r\n                         AssetName,\r\n                         AssetDescription,\r\n                         AssetMaker,\r\n                         RecordType,\r\n                         ChildrenCount,\r\n                         DataVersion,\r\n                         IsLocallyAdded\r\n                    FROM sqlitestudio_temp_table;\r\n\r\nDROP TABLE sqlitestudio_temp_table;\r\n\r\nCREATE INDEX IX_Asset_AssetDescription ON Asset (\r\n    \"AssetDescription\"\r\n);\r\n\r\nCREATE INDEX IX_Asset_AssetName ON Asset (\r\n    \"AssetName\"\r\n);\r\n\r\nCREATE INDEX IX_Asset_AssetPoolId ON Asset (\r\n    \"AssetPoolId\"\r\n);\r\n\r\nCREATE INDEX IX_Asset_AssetTag ON Asset (\r\n    \"AssetTag\"\r\n);\r\n\r\nCREATE INDEX IX_Asset_AssetUser ON Asset (\r\n    \"AssetUser\"\r\n);\r\n\r\nCREATE INDEX IX_Asset_Condition ON Asset (\r\n    \"Condition\"\r\n);\r\n\r\nCREATE INDEX IX_Asset_Criticality ON Asset (\r\n    \"Criticality\"\r\n);\r\n\r\nCREATE INDEX IX_Asset_CustodianId ON Asset (\r\n    \"CustodianId\"\r\n);\r\n\r\nCREATE INDEX IX_Asset_DepartmentId ON Asset (\r\n    \"DepartmentId\"\r\n);\r\n\r\nCREATE INDEX IX_Asset_EnvironmentId ON Asset (\r\n    \"EnvironmentId\"\r\n);\r\n\r\nCREATE INDEX IX_Asset_LegacyIdentifier ON Asset (\r\n    \"LegacyIdentifier\"\r\n);\r\n\r\nCREATE INDEX IX_Asset_ProductId ON Asset (\r\n    \"ProductId\"\r\n);\r\n\r\nCREATE INDEX IX_Asset_PurchaseDate ON Asset (\r\n    \"PurchaseDate\"\r\n);\r\n\r\nCREATE INDEX IX_Asset_RetirmentDate ON Asset (\r\n    \"RetirmentDate\"\r\n);\r\n\r\nCREATE INDEX IX_Asset_SerialNumber ON Asset (\r\n    \"SerialNumber\"\r\n);\r\n\r\nCREATE INDEX IX_Asset_SiteId ON Asset (\r\n    \"SiteId\"\r\n);\r\n\r\nCREATE INDEX IX_Asset_StationId ON Asset (\r\n    \"StationId\"\r\n);\r\n\r\nPRAGMA foreign_keys = 1;\r\n", false);
        }
    }
}
