/*
 * Describes one configurable field of a measurement set: its name, type and width, its current,
 * original and default values as text, allowed values, layout and visibility options, and error
 * text, linked to a set and optionally to a point.
 */
using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Post.Measurements
{
    public sealed class MeasurementField : PostBase, IVersionable, Core.Entities.IUpdatedOnUtc
    {
        public string               Name                     { get; set; }
        public CustomFieldType      Type                     { get; set; }
        public int                  Width                    { get; set; }
        /// <summary>
        /// Value, OriginalValue and DefaultValue are strings whatever the field's Type, and no
        /// typed conversion is done here.
        /// </summary>
        public string               Value                    { get; set; }
        public string               OriginalValue            { get; set; }
        public string               DefaultValue             { get; set; }
        /// <summary>
        /// ValidValues is a single string; no list structure or validation is applied to it here.
        /// </summary>
        public string               ValidValues              { get; set; }
        public bool                 IsRequired               { get; set; }
        public bool                 LineBreakAfter           { get; set; }
        public string               FieldId                  { get; set; }
        public int                  DisplayOrder             { get; set; }
        public ServiceMeasurementFieldVisibility Visibility  { get; set; }
        public string               LinkedAttribute          { get; set; }
        public bool                 Static                   { get; set; }
        public bool                 Calculated               { get; set; }
        public string               Errors                   { get; set; }

        /*navigational*/
        public int                  MeasurementSetId         { get; set; }
        /// <summary>
        /// MeasurementPointId is nullable, so a field can belong to a set without a point, while
        /// MeasurementSetId reads 0 when unset.
        /// </summary>
        public int?                 MeasurementPointId       { get; set; }

        /*hidden*/
        public byte[]               DataVersion              { get; set; }
        public DateTime             UpdatedOnUtc             { get; set; }
    }
}
