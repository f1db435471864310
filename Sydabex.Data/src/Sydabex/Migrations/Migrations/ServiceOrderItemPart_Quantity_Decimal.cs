/*
 * Rebuilds the SQLite table ServiceOrderItemPart so that Quantity and Discount become DECIMAL(5,
 * 2) columns while every existing row keeps its values. Up sends one raw SQL batch. It copies the
 * rows into a scratch table, drops the table, and recreates it with the new column types and the
 * same keys. It then copies the rows back, drops the scratch table, and rebuilds the two foreign
 * key indexes.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Migrations.Migrations
{
    public partial class ServiceOrderItemPart_Quantity_Decimal : Migration
    {
        /// <summary>
        /// The schema change is written as hand-made SQL rather than builder column operations,
        /// because SQLite's ALTER TABLE cannot change the type of an existing column.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Foreign key enforcement is switched off first and switched back on only as the last
            // step. This keeps the drop and the re-insert from being checked against ServiceOrder
            // and ServiceOrderItem while the table does not exist. CREATE TABLE AS SELECT copies
            // data but no constraints, which is why the full definition is written out again. Id
            // is copied explicitly, so existing keys stay the same. DECIMAL gives the column
            // NUMERIC affinity, so a stored text value like '2.5' is converted to the number 2.5
            // when it is inserted. The indexes go away with the dropped table and must be created
            // again afterwards.
            migrationBuilder.Sql(
                @"PRAGMA foreign_keys = 0;

CREATE TABLE sqlitestudio_temp_table AS SELECT *
                                          FROM ServiceOrderItemPart;

DROP TABLE ServiceOrderItemPart;

CREATE TABLE ServiceOrderItemPart (
    UniqueId           BLOB            NOT NULL,
    Id                 INTEGER         NOT NULL
                                       CONSTRAINT PK_ServiceOrderItemPart PRIMARY KEY AUTOINCREMENT,
    IsDirty            INTEGER         NOT NULL,
    ServiceOrderItemId INTEGER,
    ServiceOrderId     INTEGER         NOT NULL,
    Price              DECIMAL (12, 2) NOT NULL,
    Description        TEXT,
    Name               TEXT,
    UnitName           TEXT,
    Quantity           DECIMAL (5, 2),
    Discount           DECIMAL (5, 2),
    DeliveryCharge     TEXT,
    IsTaxable          INTEGER         NOT NULL,
    DataVersion        BLOB,
    TimeSpentInMinutes TEXT,
    IsHourlyPricing    INTEGER         NOT NULL,
    FreeQuantity       INTEGER,
    IsLocallyAdded     INTEGER         NOT NULL,
    CONSTRAINT FK_ServiceOrderItemPart_ServiceOrder_ServiceOrderId FOREIGN KEY (
        ServiceOrderId
    )
    REFERENCES ServiceOrder (Id) ON DELETE CASCADE,
    CONSTRAINT FK_ServiceOrderItemPart_ServiceOrderItem_ServiceOrderItemId FOREIGN KEY (
        ServiceOrderItemId
    )
    REFERENCES ServiceOrderItem (Id) ON DELETE SET NULL
);

INSERT INTO ServiceOrderItemPart (
                                     UniqueId,
                                     Id,
                                     IsDirty,
                                     ServiceOrderItemId,
                                     ServiceOrderId,
                                     Price,
                                     Description,
                                     Name,
                                     UnitName,
                                     Quantity,
                                     Discount,
                                     DeliveryCharge,
                                     IsTaxable,
                                     DataVersion,
                                     TimeSpentInMinutes,
                                     IsHourlyPricing,
                                     FreeQuantity,
                                     IsLocallyAdded
                                 )
                                 SELECT UniqueId,
                                        Id,
                                        IsDirty,
                                        ServiceOrderItemId,
                                        ServiceOrderId,
                                        Price,
                                        Description,
                                        Name,
                                        UnitName,
                                        Quantity,
                                        Discount,
                                        DeliveryCharge,
                                        IsTaxable,
                                        DataVersion,
                                        TimeSpentInMinutes,
                                        IsHourlyPricing,
                                        FreeQuantity,
                                        IsLocallyAdded
                                   FROM sqlitestudio_temp_table;

DROP TABLE sqlitestudio_temp_table;

CREATE INDEX IX_ServiceOrderItemPart_ServiceOrderId ON ServiceOrderItemPart (
    ""ServiceOrderId""
);

            CREATE INDEX IX_ServiceOrderItemPart_ServiceOrderItemId ON ServiceOrderItemPart(
                ""ServiceOrderItemId""
            );

            PRAGMA foreign_keys = 1;
            ");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
