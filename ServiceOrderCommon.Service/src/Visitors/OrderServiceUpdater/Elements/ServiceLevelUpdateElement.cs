/*
 * Sets an order item's service level name and code, and merges its document numbers and sections
 * from semicolon-separated input plus a list of number and section pairs. The stored document
 * number and section are the first entry of the given string when that string is not blank, and
 * otherwise the first of the merged values.
 */
using Sydabex.Core.Lib.Extensions;
using ServiceOrderCommon.Domain.Models.Orders;
using System.Collections.Generic;
using System.Linq;

namespace ServiceOrderCommon.Service.Visitors.OrderServiceUpdater.Elements {
    internal static class ServiceLevelUpdateElement {
        public static void Accept(
            ServiceOrderItem serviceOrderItem,
            string serviceLevelName,
            string serviceLevelCode,
            string documentNumber,
            string documentSection,
            List<(string docNumber, string docSection)> documentNumbersSections) {
            var documentNumberList = new List<string>();
            var documentSectionList = new List<string>();

            foreach ((string docNumber, string docSection) in documentNumbersSections) {
                documentNumberList.Add(docNumber);
                documentSectionList.Add(docSection);
            }

            var mergedDocumentNumbers = documentNumber.SplitBySemicolon().Union(documentNumberList);
            var mergedDocumentSections = documentSection.SplitBySemicolonKeepEmpty();
            // A blank section string contributes nothing, leaving only the pair sections; a
            // non-blank one keeps its empty entries.
            if (string.IsNullOrWhiteSpace(documentSection)) {
                mergedDocumentSections.Clear();
            }
            mergedDocumentSections.AddRange(documentSectionList);

            // Duplicates are removed before joining, with first occurrences kept in order.
            var docNumberDistinct = mergedDocumentNumbers.Distinct().JoinBySemicolon();
            var docSectionDistinct = mergedDocumentSections.Distinct().JoinBySemicolon();

            serviceOrderItem.ServiceLevel = serviceLevelName;
            serviceOrderItem.ServiceLevelCode = serviceLevelCode;
            serviceOrderItem.DocumentNumber = documentNumber.IsNotNullOrWhiteSpace()
                ? documentNumber.FirstBySemicolon()
                : docNumberDistinct.FirstBySemicolon();
            // The joined values are stored even when the single number above came from the given
            // string.
            serviceOrderItem.DocumentNumberValues = docNumberDistinct;
            serviceOrderItem.DocumentSection = documentSection.IsNotNullOrWhiteSpace()
                ? documentSection.FirstBySemicolon()
                : docSectionDistinct.FirstBySemicolon();
            serviceOrderItem.DocumentSectionValues = docSectionDistinct;
        }
    }
}
