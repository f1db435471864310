using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Sydabex.Data.Migrations
{
    public partial class ServiceChargeChanges : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.Sql(@"PRAGMA foreign_keys = 0;

CREATE TABLE sqlitestudio_temp_table AS SELECT *
                                          FROM ServiceCharge;

DROP TABLE ServiceCharge;

CREATE TABLE ServiceCharge (
    UniqueId       BLOB    NOT NULL,
    Id             INTEGER NOT NULL
                           CONSTRAINT PK_ServiceCharge PRIMARY KEY AUTOINCREMENT,
    IsDirty        INTEGER NOT NULL,
    Name           TEXT,
    Description    TEXT,
    UnitName       TEXT,
    EstimatedUnits DECIMAL NOT NULL,
    CompanyId      INTEGER NOT NULL,
    CONSTRAINT FK_ServiceCharge_Company_CompanyId FOREIGN KEY (
        CompanyId
    )
    REFERENCES Company (Id) ON DELETE CASCADE
);

INSERT INTO ServiceCharge (
                              UniqueId,
                              Id,
                              IsDirty,
                              Name,
                              Description,
                              UnitName,
                              EstimatedUnits,
                              CompanyId
                          )
                          SELECT UniqueId,
                                 Id,
                                 IsDirty,
                                 Name,
                                 Description,
                                 UnitName,
                                 EstimatedUnits,
                                 CompanyId
                            FROM sqlitestudio_temp_table;

DROP TABLE sqlitestudio_temp_table;

CREATE INDEX IX_ServiceCharge_CompanyId ON ServiceCharge (
    ""CompanyId""
);

            CREATE INDEX IX_ServiceCharge_Name ON ServiceCharge(
                ""Name""
            );

            PRAGMA foreign_keys = 1;
            ", suppressTransaction: true);
        }

        /// <summary>
        /// Down is empty, so rolling back keeps the rebuilt ServiceCharge table.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {

        }
    }
}
