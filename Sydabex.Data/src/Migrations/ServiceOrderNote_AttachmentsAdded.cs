using Microsoft.EntityFrameworkCore.Migrations;

namespace Sydabex.Data.Migrations
{
    public partial class ServiceOrderNote_AttachmentsAdded : Migration
    {

    }
}
