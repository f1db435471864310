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
    }
}
