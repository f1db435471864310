/*
 * Maps the service order entity to a table named after its class. It keeps a long list of
 * properties out of the schema, renames two columns and marks a row-version concurrency token. It
 * also fixes the precision of three tax and discount columns and links each order to a vendor
 * site, a vendor, a service contract and a parent order. All four links are set to null when the
 * row they point to is deleted.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Database.Extensions;
using ServiceOrderCommon.Domain.Models.Orders;
using System;

namespace ServiceOrder.Storage.Mapping.Orders
{
    internal class ServiceOrderMap : IEntityTypeConfiguration<ServiceOrderCommon.Domain.Models.Orders.ServiceOrder>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderCommon.Domain.Models.Orders.ServiceOrder> builder)
        {
            builder.ToTable(nameof(ServiceOrderCommon.Domain.Models.Orders.ServiceOrder));

            // Ignored for removal.
            builder.Ignore(item => item.CreditCardCode);
            builder.Ignore(item => item.CreditCardName);
            builder.Ignore(item => item.CreditCardNumber);
            builder.Ignore(item => item.CreditCardExpiration);
            builder.Ignore(item => item.Depth);
            builder.Ignore(item => item.Height);
            builder.Ignore(item => item.Weight);
            builder.Ignore(item => item.Width);
            builder.Ignore(item => item.HighPriority);
            builder.Ignore(item => item.InvoicedOnUtc);
            builder.Ignore(item => item.IsShippingLabelGenerated);
            builder.Ignore(item => item.PrintServiceChecklist);
            builder.Ignore(item => item.PaymentNotes);
            builder.Ignore(item => item.PaymentTransactionId);
            builder.Ignore(item => item.PaymentMethod);
            builder.Ignore(item => item.PaymentResult);
            builder.Ignore(item => item.ReturnOption);
            builder.Ignore(item => item.NextOrderStatus);
            builder.Ignore(item => item.PaymentDueOn);
            builder.Ignore(item => item.ServiceOrderCancelledBy);
            builder.Ignore(item => item.PaymentDueOnUtc);
            builder.Ignore(item => item.DeliveredOnUtc);
            builder.Ignore(item => item.ShippedOnUtc);
            builder.Ignore(item => item.SubmitedById);
            builder.Ignore(item => item.SubmitedOnUtc);

            // The property is named only by a string, so renaming it on the entity does not update
            // it here; if the entity has no IsTaxExempt property, EF Core keeps it as a shadow
            // property. Its column keeps the spelling "CustomerTaxExcempt", which must match the
            // database exactly.
            builder.Property<Boolean>("IsTaxExempt").HasColumnName("CustomerTaxExcempt");
            builder.Property<string>(item => item.SecondaryPo)
                .HasColumnName("SecondaryPO")
                .HasMaxLength(100);

            // Concurrency data version seed.
            builder.Property(item => item.DataVersion).IsRowVersion();

            // Precision (10, 6) keeps six decimals and four integer digits, so 0.0825 is stored
            // exactly and 9999.999999 is the largest rate. The two amounts at (12, 4) reach
            // 99999999.9999.
            builder.Property(so => so.EffectiveTaxRate)
                .HasPrecision(10, 6);
            builder.Property(so => so.TaxAmount)
                .HasPrecision(12, 4);
            builder.Property(so => so.PartsDiscountTotal)
                .HasPrecision(12, 4);

            // Foreign Keys

            builder.HasOne(so => so.VendorSite)
                   .WithMany()
                   .HasForeignKey(so => so.VendorSiteId)
                   .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(so => so.ClientVendor)
                   .WithMany()
                   .HasForeignKey(so => so.VendorId)
                   .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(so => so.ServiceContract)
                   .WithMany()
                   .HasForeignKey(so => so.ServiceContractId)
                   .OnDelete(DeleteBehavior.SetNull);

            // An order can point to a parent order of the same type; deleting the parent sets
            // ParentOrderId to null on its children rather than deleting them.
            builder.HasOne(so => so.ParentServiceOrder)
                   .WithMany()
                   .HasForeignKey(so => so.ParentOrderId)
                   .OnDelete(DeleteBehavior.SetNull);

            // Removed attributes
            builder.Ignore(item => item.AdditionalPartsDiscount);
            builder.Ignore(item => item.IndividualPartsDiscount);
            builder.Ignore(item => item.Weight);
        }
    }
}
