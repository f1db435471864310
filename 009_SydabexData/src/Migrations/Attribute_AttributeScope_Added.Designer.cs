using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

#nullable disable

namespace Sydabex.Data.Migrations
{
    public partial class Attribute_AttributeScope_Added: Migration
    {
    }
}
