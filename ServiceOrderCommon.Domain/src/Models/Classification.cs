/*
 * Holds a company-scoped classification name with creation and update UTC timestamps, and builds a
 * metadata string through ILogMetadata.
 */
using System;
using Sydabex.Core.Entities;

namespace ServiceOrderCommon.Domain.Models
{
    public class Classification : BaseServiceOrderCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, ILogMetadata
    {
        public int CompanyId { get; set; }
        public string ClassificationName { get; set; }
        public DateTime UpdatedOnUtc { get; set; }
        public DateTime CreatedOnUtc { get; set; }

        /// <summary>
        /// Joins the name and company id with a pipe, e.g. name "Pumps" and company 7 give
        /// "Pumps|7"; a null name yields "|7".
        /// </summary>
        public string GetMetadata()
        {
            return $"{ClassificationName}|{CompanyId}";
        }
    }
}
