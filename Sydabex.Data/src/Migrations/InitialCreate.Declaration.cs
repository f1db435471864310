using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    public partial class InitialCreate : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
