/*
 * Configures ServiceContract storage: the table takes the class name, and card, payment, tax, PO
 * and timestamp fields stay out of the schema. DataVersion guards against concurrent edits, and
 * ClientId points at a ClientVendor.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Clients;

namespace ServiceOrder.Storage.Mapping.Clients
{
    internal class ServiceContractMap : IEntityTypeConfiguration<ServiceContract>
    {
        public void Configure(EntityTypeBuilder<ServiceContract> builder)
        {
            builder.ToTable($"{typeof(ServiceContract).Name}");

            // Ignored properties are never saved, so card details held on a contract exist only
            // for the object's lifetime.
            builder.Ignore(item => item.CreditCardName);
            builder.Ignore(item => item.CreditCardNumber);
            builder.Ignore(item => item.CreditCardExpiration);
            builder.Ignore(item => item.CreditCardCVV);
            builder.Ignore(item => item.FlatTaxRate);
            builder.Ignore(item => item.PaymentTransactionId);
            builder.Ignore(item => item.PaymentMethod);
            builder.Ignore(item => item.CreatedOnUtc);
            builder.Ignore(item => item.UpdatedOnUtc);
            builder.Ignore(item => item.POAmount);


            // As a row version, DataVersion is generated by the database on insert and update, and
            // EF checks it when updating or deleting. If another writer changed the row first, no
            // row matches and SaveChanges throws DbUpdateConcurrencyException.
            builder.Property(item => item.DataVersion).IsRowVersion();


            // The foreign key is ClientId rather than a ClientVendor-named property; deleting that
            // ClientVendor nulls it on the contract.
            builder.HasOne(sc => sc.ClientVendor)
                .WithMany()
                .HasForeignKey(sc => sc.ClientId)
                .OnDelete(DeleteBehavior.SetNull);
        }
    }
}
