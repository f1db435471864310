using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Sydabex.Core.Shared.Utils.StringPattern.StringParser;

namespace Sydabex.Core.Shared.Utils.StringPattern.StringReplacer
{
    /// <summary>
    /// Writes the values of a task's fields into its name in place of the inline fields
    /// ("[Name:Type(pattern)]") they were made from; a field's FieldId is its name.
    /// </summary>
    public sealed class ServiceOrderItemFieldReplacer
    {
        private static readonly Regex BracketRegex = new Regex(@"\[[^\[\]]*\]");

        private readonly string _taskName;
        private readonly IEnumerable<(string Value, string FieldId)> _fieldIdValues;

        public ServiceOrderItemFieldReplacer(string taskName, IEnumerable<(string Value, string FieldId)> fieldIdValues)
        {
            _taskName = taskName;
            _fieldIdValues = fieldIdValues;
        }

        /// <summary>
        /// An inline field is replaced by the value of the first field with its name (a null value
        /// gives an empty string). Bracketed text that is not a field, and fields with no value
        /// row, are kept as written.
        /// </summary>
        public string Replace()
        {
            if (string.IsNullOrEmpty(_taskName))
            {
                return _taskName;
            }

            var fieldIdValues = _fieldIdValues.ToList();
            return BracketRegex.Replace(_taskName, match =>
            {
                var field = new ServiceOrderItemFieldParser(match.Value).Parse().FirstOrDefault();
                if (field == null)
                {
                    return match.Value;
                }

                var fieldValues = fieldIdValues.Where(item => item.FieldId == field.Name).ToList();
                if (!fieldValues.Any())
                {
                    return match.Value;
                }

                return fieldValues.First().Value ?? string.Empty;
            });
        }
    }
}
