/*
 * Entity storing one attribute value on a ToolRange, with created and updated UTC timestamps
 * exposed through ICreatedOnUtc and IUpdatedOnUtc.
 */
using System;
using Sydabex.Core.Entity;
using Sydabex.Core.Entities;
using Sydabex.Mobile.Synchronization.Domain.Models.Products;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Assets
{
    public class ToolRangeAttribute : BaseEntity, IUpdatedOnUtc, ICreatedOnUtc
    {

        public DateTime UpdatedOnUtc { get; set;}

        public DateTime CreatedOnUtc { get; set;}
        public int ToolRangeId { get; set; }
        public int AttributeId { get; set; }
        public string Value { get; set; }


        public virtual ToolRange ToolRange { get; set; }

        /// <summary>
        /// The type is qualified as Models.Products.Attribute to keep it apart from
        /// System.Attribute, which using System brings in.
        /// </summary>
        public virtual Models.Products.Attribute Attribute { get; set; }
    }
}
