/*
 * Rebuilds the SQLite ClientVendor table so that its ClientClassId column no longer carries a
 * foreign-key constraint, while the column itself and its values are kept. Up runs a single raw
 * SQL script. With foreign-key enforcement switched off, the script copies every row into a
 * temporary table, drops ClientVendor and recreates it with all its other constraints. It then
 * copies the rows back column by column, drops the temporary copy and recreates the indexes. The
 * order matters: the new table can only be created once the old one is gone, and the indexes only
 * once the new table exists. Down makes no change.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20211027170403_Remove_ClientClass_ForeignKey")]
    public partial class Remove_ClientClass_ForeignKey : Migration
    {
        /// <summary>
        /// SQLite's ALTER TABLE cannot remove a constraint from an existing table, so the table is
        /// rebuilt instead. The DbContext and Migration attributes bind this step to
        /// DatabaseContext and place it among the other migrations by its identifier.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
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
  REFERENCES Company (Id) ON DELETE CASCADE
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

CREATE INDEX IX_ClientVendor_ClientBillingAddressId ON ClientVendor (
  ""ClientBillingAddressId""
);

CREATE INDEX IX_ClientVendor_ClientShippingAddressId ON ClientVendor (
  ""ClientShippingAddressId""
);

CREATE INDEX IX_ClientVendor_CurrencyId ON ClientVendor (
  ""CurrencyId""
);

CREATE INDEX IX_ClientVendor_EmployeeId ON ClientVendor (
  ""EmployeeId""
);

CREATE INDEX IX_ClientVendor_SiteId ON ClientVendor (
  ""SiteId""
);

CREATE INDEX IX_ClientVendor_VendorBillingAddressId ON ClientVendor (
  ""VendorBillingAddressId""
);

CREATE INDEX IX_ClientVendor_VendorCompanyId ON ClientVendor (
  ""VendorCompanyId""
);

CREATE INDEX IX_ClientVendor_VendorShippingAddressId ON ClientVendor (
  ""VendorShippingAddressId""
);

CREATE UNIQUE INDEX IX_UniqueClientVendor ON ClientVendor (
  ""ClientCompanyId"",
  ""VendorCompanyId""
);

PRAGMA foreign_keys = 1;
", suppressTransaction: true);
        }

        /// <summary>
        /// Empty, so rolling back this migration keeps the rebuilt table as it is and does not
        /// restore the ClientClassId constraint.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
