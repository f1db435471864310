using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data;

#nullable disable

namespace Sydabex.Data.Migrations
{
    /// <inheritdoc />
    public partial class ServiceOtderItemPart_SourceAdded : Migration
    {
    }
}
