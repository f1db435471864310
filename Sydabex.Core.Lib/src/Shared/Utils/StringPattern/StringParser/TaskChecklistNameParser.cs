using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Shared.Utils.StringPattern.Containers;

namespace Sydabex.Core.Shared.Utils.StringPattern.StringParser
{
    /// <summary>
    /// Reads the inline fields of a task name, written "[Name:Type]" or "[Name:Type(pattern)]"
    /// (for example "Check [Voltage:Double(0-10)] and [Color:List(red|blue)]"), in the order they
    /// appear. Type is a ChecklistFieldType name, in any case.
    /// </summary>
    public abstract class TaskChecklistNameParser<T> : AbstractParser<List<T>>
        where T : TaskChecklistNameParsedContainer
    {
        // The same field syntax the checklist screen splits task names with.
        private static readonly Regex FieldRegex =
            new Regex(@"\[\s?[A-Za-z0-9\s_-]+\s?\:\s?[A-Za-z]+\s?(\(\s?[A-Za-z0-9\s\.\=\+\&\,|\-\/\\]+\s?\))?\s?\]");

        private static readonly Regex FieldPartsRegex =
            new Regex(@"^\[\s?(?<name>[A-Za-z0-9\s_-]+?)\s?\:\s?(?<type>[A-Za-z]+)\s?(\(\s?(?<template>[A-Za-z0-9\s\.\=\+\&\,|\-\/\\]+?)\s?\))?\s?\]$");

        protected TaskChecklistNameParser(string template)
            : base(template)
        {
        }

        /// <summary>
        /// Matches whose type is not a ChecklistFieldType are left out.
        /// </summary>
        public override List<T> Parse()
        {
            var containers = new List<T>();
            if (string.IsNullOrWhiteSpace(Text))
            {
                return containers;
            }

            foreach (Match match in FieldRegex.Matches(Text))
            {
                var container = CreateChecklistNameParsedContainer(match.Value);
                if (container != null)
                {
                    containers.Add(container);
                }
            }

            return containers;
        }

        protected abstract T CreateChecklistNameParsedContainer(string matchValue);

        /// <summary>
        /// Splits one "[Name:Type(pattern)]" match into its trimmed name, type and pattern; null when
        /// the match does not have that form or the type is unknown.
        /// </summary>
        protected (string, ChecklistFieldType, string)? ParseTaskName(string matchValue)
        {
            var match = FieldPartsRegex.Match(matchValue ?? string.Empty);
            if (!match.Success)
            {
                return null;
            }

            if (!Enum.TryParse(match.Groups["type"].Value, true, out ChecklistFieldType type))
            {
                return null;
            }

            var template = match.Groups["template"].Success ? match.Groups["template"].Value.Trim() : string.Empty;

            return (match.Groups["name"].Value.Trim(), type, template);
        }
    }
}
