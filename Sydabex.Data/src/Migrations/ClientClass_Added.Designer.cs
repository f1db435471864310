using Sydabex.Data.Persistence.Context;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using System;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20211020131150_ClientClass_Added")]
    public partial class ClientClass_Added : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "ClientClass",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    UniqueId = table.Column<Guid>(nullable: false),
                    IsDirty = table.Column<bool>(nullable: false),
                    CompanyId = table.Column<int>(nullable: true),
                    Name = table.Column<string>(nullable: true),
                    CreatedOnUtc = table.Column<DateTime>(nullable: false),
                    UpdatedOnUtc = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ClientClass", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ClientClass_Company_CompanyId",
                        column: x => x.CompanyId,
                        principalTable: "Company",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                });

            migrationBuilder.CreateIndex(
                name: "IX_ClientClass_CompanyId",
                table: "ClientClass",
                column: "CompanyId");

            migrationBuilder.Sql(@"PRAGMA foreign_keys = 0;

CREATE TABLE sqlitestudio_temp_table AS SELECT *
                                          FROM ClientVendor;

DROP TABLE ClientVendor;

CREATE TABLE ClientVendor (
    UniqueId                    BLOB    NOT NULL,
    Id                          INTEGER NOT NULL
                                        CONSTRAINT PK_ClientVendor PRIMARY KEY AUTOINCREMENT,
    IsDirty                     INTEGER NOT NULL,
    VendorCompanyId             INTEGER NOT NULL,
    ClientCompanyId             INTEGER NOT NULL,
    ClientClassId               INTEGER,
    VendorShippingAddressId     INTEGER,
    VendorBillingAddressId      INTEGER,
    ClientShippingAddressId     INTEGER,
    ClientBillingAddressId      INTEGER,
    ClientAccountNumber         INTEGER NOT NULL,
    ClientAccountNumberText     TEXT,
    ClientStatus                INTEGER NOT NULL,
    VendorLastInvitationDateUtc TEXT,
    CustomVendorName            TEXT,
    CustomClientName            TEXT,
    ClientInvoicing             TEXT,
    ClientStanding              TEXT,
    ClientCategory              TEXT,
    AssetsStickerNote           TEXT,
    AssetsStickerColor          TEXT,
    OrdersStickerNote           TEXT,
    OrdersStickerColor          TEXT,
    AccountStickerNote          TEXT,
    AccountStickerColor         TEXT,
    CurrencyId                  INTEGER NOT NULL,
    DataVersion                 BLOB,
    EmployeeId                  INTEGER,
    SiteId                      INTEGER,
    CONSTRAINT FK_ClientVendor_Address_ClientBillingAddressId FOREIGN KEY (
        ClientBillingAddressId
    )
    REFERENCES Address (Id) ON DELETE SET NULL,
    CONSTRAINT FK_ClientVendor_Address_ClientShippingAddressId FOREIGN KEY (
        ClientShippingAddressId
    )
    REFERENCES Address (Id) ON DELETE SET NULL,
    CONSTRAINT FK_ClientVendor_Currency_CurrencyId FOREIGN KEY (
        CurrencyId
    )
    REFERENCES Currency (Id) ON DELETE CASCADE,
    CONSTRAINT FK_ClientVendor_Address_VendorBillingAddressId FOREIGN KEY (
        VendorBillingAddressId
    )
    REFERENCES Address (Id) ON DELETE SET NULL,
    CONSTRAINT FK_ClientVendor_Address_VendorShippingAddressId FOREIGN KEY (
        VendorShippingAddressId
    )
    REFERENCES Address (Id) ON DELETE SET NULL,
    CONSTRAINT FK_ClientVendor_Employee_EmployeeId FOREIGN KEY (
        EmployeeId
    )
    REFERENCES Employee (Id) ON DELETE RESTRICT,
    CONSTRAINT FK_ClientVendor_Site_SiteId FOREIGN KEY (
        SiteId
    )
    REFERENCES Site (Id) ON DELETE RESTRICT,
    CONSTRAINT FK_ClientVendor_Company_ClientCompanyId FOREIGN KEY (
        ClientCompanyId
    )
    REFERENCES Company (Id) ON DELETE CASCADE,
    CONSTRAINT FK_ClientVendor_Company_VendorCompanyId FOREIGN KEY (
        VendorCompanyId
    )
    REFERENCES Company (Id) ON DELETE CASCADE,

    CONSTRAINT FK_ClientVendor_ClientClass_ClientClassId FOREIGN KEY (
        ClientClassId
    )
    REFERENCES ClientClass (Id) ON DELETE SET NULL
);

INSERT INTO ClientVendor (
                             UniqueId,
                             Id,
                             IsDirty,
                             VendorCompanyId,
                             ClientCompanyId,
                             ClientClassId,
                             VendorShippingAddressId,
                             VendorBillingAddressId,
                             ClientShippingAddressId,
                             ClientBillingAddressId,
                             ClientAccountNumber,
                             ClientAccountNumberText,
                             ClientStatus,
                             VendorLastInvitationDateUtc,
                             CustomVendorName,
                             CustomClientName,
                             ClientInvoicing,
                             ClientStanding,
                             ClientCategory,
                             AssetsStickerNote,
                             AssetsStickerColor,
                             OrdersStickerNote,
                             OrdersStickerColor,
                             AccountStickerNote,
                             AccountStickerColor,
                             CurrencyId,
                             DataVersion,
                             EmployeeId,
                             SiteId
                         )
                         SELECT UniqueId,
                                Id,
                                IsDirty,
                                VendorCompanyId,
                                ClientCompanyId,
                                ClientClassId,
                                VendorShippingAddressId,
                                VendorBillingAddressId,
                                ClientShippingAddressId,
                                ClientBillingAddressId,
                                ClientAccountNumber,
                                ClientAccountNumberText,
                                ClientStatus,
                                VendorLastInvitationDateUtc,
                                CustomVendorName,
                                CustomClientName,
                                ClientInvoicing,
                                ClientStanding,
                                ClientCategory,
                                AssetsStickerNote,
                                AssetsStickerColor,
                                OrdersStickerNote,
                                OrdersStickerColor,
                                AccountStickerNote,
                                AccountStickerColor,
                                CurrencyId,
                                DataVersion,
                                EmployeeId,
                                SiteId
                           FROM sqlitestudio_temp_table;

DROP TABLE sqlitestudio_temp_table;

CREATE INDEX IX_ClientVendor_ClientAccountNumberText ON ClientVendor (
    ""ClientAccountNumberText""
);

            CREATE INDEX IX_ClientVendor_ClientBillingAddressId ON ClientVendor(
                ""ClientBillingAddressId""

            );

            CREATE INDEX IX_ClientVendor_ClientShippingAddressId ON ClientVendor(
                ""ClientShippingAddressId""
            );

            CREATE INDEX IX_ClientVendor_CurrencyId ON ClientVendor(
                ""CurrencyId""
            );

            CREATE INDEX IX_ClientVendor_EmployeeId ON ClientVendor(
                ""EmployeeId""
            );

            CREATE INDEX IX_ClientVendor_SiteId ON ClientVendor(
                ""SiteId""
            );

            CREATE INDEX IX_ClientVendor_VendorBillingAddressId ON ClientVendor(
                ""VendorBillingAddressId""
            );

            CREATE INDEX IX_ClientVendor_VendorCompanyId ON ClientVendor(
                ""VendorCompanyId""
            );

            CREATE INDEX IX_ClientVendor_VendorShippingAddressId ON ClientVendor(
                ""VendorShippingAddressId""
            );

            CREATE UNIQUE INDEX IX_UniqueClientVendor ON ClientVendor(
    ""ClientCompanyId"",
    ""VendorCompanyId""
);

            PRAGMA foreign_keys = 1;
            ", suppressTransaction: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {

        }
    }
}
