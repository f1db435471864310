/*
 * Links a ServiceAgreementItem to a ServiceOption by two required ids, with their navigations and
 * UTC creation and update times; this class does not stop the same pair from appearing twice.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using Sydabex.Entities.Levels;
using System;

namespace Sydabex.Entities.Price
{
    public class ServiceAgreementOption : BaseEntity
    {
        public int ServiceAgreementItemId { get; set; }
        public int ServiceOptionId { get; set; }


        
        public DateTime CreatedOnUtc { get; set; }
        public DateTime UpdatedOnUtc { get; set; }





        public virtual ServiceAgreementItem ServiceAgreementItem { get; set; }
        public virtual ServiceOption ServiceOption { get; set; }
    }
}
