using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20190712074503_ServiceOrderItemPart_NewColumns")]
    public partial class ServiceOrderItemPart_NewColumns : Migration
    {
        /// <summary>
        /// No column type is given, so the provider chooses one from the CLR type. All five columns
        /// are nullable, so existing part rows get NULL. The *ById columns are plain integers with
        /// no foreign key.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<DateTime>(name: "ChargeDate", table: "ServiceOrderItemPart", nullable: true);
            migrationBuilder.AddColumn<string>(name: "CreatedBy", table: "ServiceOrderItemPart", nullable: true);
            migrationBuilder.AddColumn<int>(name: "CreatedById", table: "ServiceOrderItemPart", nullable: true);
            migrationBuilder.AddColumn<string>(name: "UpdatedBy", table: "ServiceOrderItemPart", nullable: true);
            migrationBuilder.AddColumn<int>(name: "UpdatedById", table: "ServiceOrderItemPart", nullable: true);
        }
    }
}
