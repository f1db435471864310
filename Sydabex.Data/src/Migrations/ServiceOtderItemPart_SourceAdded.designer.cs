using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

#nullable disable

namespace Sydabex.Data.Migrations;

[DbContext(typeof(DatabaseContext))]
[Migration("20230215170747_ServiceOtderItemPart_SourceAdded")]
public partial class ServiceOtderItemPart_SourceAdded : Migration
{
    #region **--Methods--**

    protected override void Up(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.AddColumn<string>(
            name: "Source",
            table: "ServiceOrderItemPart",
            nullable: true);
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {

    }
    #endregion
}
