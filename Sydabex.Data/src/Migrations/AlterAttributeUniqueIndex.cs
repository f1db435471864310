/*
 * Rebuilds the SQLite Attribute table so that it gains a nullable CompanyId column, then adds a
 * unique index over Name and CompanyId.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
[Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(DatabaseContext))]
[Migration("20190416140119_AlterAttributeUniqueIndex")]
public partial class AlterAttributeUniqueIndex : Microsoft.EntityFrameworkCore.Migrations.Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
migrationBuilder.Sql("PRAGMA foreign_keys = 0;\r\n\r\nCREATE TABLE sqlitestudio_temp_table AS SELECT *\r\n                                          FROM Attribute;\r\n\r\nDROP TABLE Attribute;\r\n\r\nCREATE TABLE Attribute (\r\n    UniqueId  BLOB    NOT NULL,\r\n    Id        INTEGER NOT NULL\r\n                      CONSTRAINT PK_Attribute PRIMARY KEY AUTOINCREMENT,\r\n    IsDirty   INTEGER NOT NULL,\r\n    Name      TEXT,\r\n    CompanyId INTEGER\r\n);\r\n\r\nINSERT INTO Attribute (\r\n                          UniqueId,\r\n                          Id,\r\n                          IsDirty,\r\n                          Name\r\n                      )\r\n                      SELECT UniqueId,\r\n                             Id,\r\n                             IsDirty,\r\n                             Name\r\n                        FROM sqlitestudio_temp_table;\r\n\r\nDROP TABLE sqlitestudio_temp_table;\r\n\r\nPRAGMA foreign_keys = 1;\r\n", suppressTransaction: true);

// SQLite treats NULLs as distinct in unique indexes, so rows with a NULL CompanyId may share a
// Name. Two rows named Color with CompanyId 3 would be rejected.
migrationBuilder.CreateIndex(
                name: "IX_Attribute_Name_CompanyId",
                table: "Attribute",
                columns: new[] { "Name", "CompanyId" },
                unique: true);

    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
    }
}
}
