/*
 * Rebuilds the SQLite ServiceGroup table in place: rows are copied into a scratch table, the table
 * is dropped and recreated with a fixed column list and three cascading foreign keys, rows are
 * copied back, and five single-column indexes are recreated. Foreign key enforcement is off for
 * the whole rebuild. Reverting the migration does nothing.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20191001081752_ServiceCapabilities")]
    public partial class ServiceCapabilities : Migration
    {
        /// <summary>
        /// Runs the whole rebuild as one raw SQL batch. The order matters: the scratch copy must
        /// exist before the drop, the new table before the insert, and the indexes after the new
        /// table exists, because dropping the old table also drops its indexes.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.Sql(
                @"PRAGMA foreign_keys = 0;

CREATE TABLE sqlitestudio_temp_table AS SELECT *
                                          FROM ServiceGroup;

DROP TABLE ServiceGroup;

CREATE TABLE ServiceGroup (
    UniqueId                        BLOB    NOT NULL,
    Id                              INTEGER NOT NULL
                                            CONSTRAINT PK_ServiceGroup PRIMARY KEY AUTOINCREMENT,
    IsDirty                         INTEGER NOT NULL,
    CompanyId                       INTEGER NOT NULL,
    ServiceCategoryId               INTEGER NOT NULL,
    RootCategoryId                  INTEGER,
    ServiceGroupName                TEXT,
    Visibility                      INTEGER NOT NULL,
    OnSiteService                   INTEGER NOT NULL,
    InHouseService                  INTEGER NOT NULL,
    EmergencyAssistance             INTEGER NOT NULL,
    Description                     TEXT,
    IsDeleted                       INTEGER NOT NULL,
    AllowVendorSelectSpecifications INTEGER NOT NULL,
    AllowVendorSelectParts          INTEGER NOT NULL,
    AllowClientSelectSpecifications INTEGER NOT NULL,
    EnableOneTimeService            INTEGER NOT NULL,
    CONSTRAINT FK_ServiceGroup_Company_CompanyId FOREIGN KEY (
        CompanyId
    )
    REFERENCES Company (Id) ON DELETE CASCADE,
    CONSTRAINT FK_ServiceGroup_Category_RootCategoryId FOREIGN KEY (
        RootCategoryId
    )
    REFERENCES Category (Id) ON DELETE CASCADE,
    CONSTRAINT FK_ServiceGroup_ServiceCategory_ServiceCategoryId FOREIGN KEY (
        ServiceCategoryId
    )
    REFERENCES ServiceCategory (Id) ON DELETE CASCADE
);

INSERT INTO ServiceGroup (
                             UniqueId,
                             Id,
                             IsDirty,
                             CompanyId,
                             ServiceCategoryId,
                             RootCategoryId,
                             ServiceGroupName,
                             Visibility,
                             OnSiteService,
                             InHouseService,
                             EmergencyAssistance,
                             Description,
                             IsDeleted,
                             AllowVendorSelectSpecifications,
                             AllowVendorSelectParts,
                             AllowClientSelectSpecifications,
                             EnableOneTimeService
                         )
                         SELECT UniqueId,
                                Id,
                                IsDirty,
                                CompanyId,
                                ServiceCategoryId,
                                RootCategoryId,
                                ServiceGroupName,
                                Visibility,
                                OnSiteService,
                                InHouseService,
                                EmergencyAssistance,
                                Description,
                                IsDeleted,
                                AllowVendorSelectSpecifications,
                                AllowVendorSelectParts,
                                AllowClientSelectSpecifications,
                                EnableOneTimeService
                           FROM sqlitestudio_temp_table;

DROP TABLE sqlitestudio_temp_table;

CREATE INDEX IX_ServiceGroup_CompanyId ON ServiceGroup (
    ""CompanyId""
);

CREATE INDEX IX_ServiceGroup_RootCategoryId ON ServiceGroup (
    ""RootCategoryId""
);

CREATE INDEX IX_ServiceGroup_ServiceCategoryId ON ServiceGroup (
    ""ServiceCategoryId""
);

CREATE INDEX IX_ServiceGroup_ServiceGroupName ON ServiceGroup (
    ""ServiceGroupName""
);

CREATE INDEX IX_ServiceGroup_Visibility ON ServiceGroup (
    ""Visibility""
);

PRAGMA foreign_keys = 1;
            ", suppressTransaction: true);
        }

        /// <summary>
        /// Left empty, so rolling back this migration leaves the rebuilt table and its indexes as
        /// they are.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
