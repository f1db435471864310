/*
 * Maps User entities to the User table with Id as key, its value generated by the database when a
 * row is inserted.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Application;

namespace Sydabex.Data.Mappings.Application
{
    public class UserMap : IEntityTypeConfiguration<User>
    {
        public void Configure(EntityTypeBuilder<User> builder)
        {
            builder.ToTable("User");

            builder.HasKey(user => user.Id);

            builder.Property(b => b.Id).ValueGeneratedOnAdd();
        }
    }
}
