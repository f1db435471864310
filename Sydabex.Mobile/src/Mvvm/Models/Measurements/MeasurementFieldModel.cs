/*
 * Holds one measurement field as bindable state for the mobile UI. The constructor copies a core
 * measurement field model, fills a blank value from the default, derives the boolean view, and
 * then reformats dates or splits dropdown options depending on the field type. Every setter does
 * nothing when the new value equals the stored one, and otherwise announces the change by property
 * name. Value, BooleanValue, DoubleValue, DateValue and TextAreaValue all read or write the single
 * _value string. An edit made through any of them is therefore what UpdateMeasurementFieldAsync
 * later sends to the measurement init service, which may then mark the field as changed.
 */
using System;
using System.Threading.Tasks;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Services.Services.Measurements.Interfaces;


namespace Sydabex.Mobile.Mvvm.Models.Measurements
{
    public class MeasurementFieldModel : BaseModel
    {
        #region Properties

        /// <summary>
        /// Backing text shared by Value and by the DoubleValue, DateValue and TextAreaValue views;
        /// the BooleanValue setter also writes it.
        /// </summary>
        private string _value;
        public string Value
        {
            get => _value;

            set
            {
                if (value == _value)
                    return;

                _value = value;

                OnPropertyChanged(nameof(Value));
            }
        }

        private string _name;
        public string Name
        {
            get => _name;

            set
            {
                if (value == _name)
                    return;

                _name = value;

                OnPropertyChanged(nameof(Name));
            }
        }

        private bool _isError;
        public bool IsError
        {
            get => _isError;

            set
            {
                if (value == _isError)
                    return;

                _isError = value;

                OnPropertyChanged(nameof(IsError));
            }
        }

        private bool _booleanValue;
        /// <summary>
        /// The setter rewrites _value directly as "True" or "False", so only BooleanValue is
        /// announced and Value is not, even though Value's text changes.
        /// </summary>
        public bool BooleanValue
        {
            get => _booleanValue;

            set
            {
                if (value == _booleanValue)
                    return;

                _booleanValue = value;
                _value = value.ToString();

                OnPropertyChanged(nameof(BooleanValue));
            }
        }

        /// <summary>
        /// DoubleValue, DateValue and TextAreaValue are typed views over the same _value. Writing
        /// one changes what Value and the other views return, but only the written property's own
        /// name is announced.
        /// </summary>
        public string DoubleValue
        {
            get => Value;
            set
            {
                if (value == _value)
                    return;

                _value = value;

                OnPropertyChanged(nameof(DoubleValue));
            }
        }

        public string DateValue
        {
            get => Value;
            set
            {
                if (value == _value)
                    return;

                _value = value;

                OnPropertyChanged(nameof(DateValue));
            }
        }

        public string TextAreaValue
        {
            get => Value;
            set
            {
                if (value == _value)
                    return;

                _value = value;

                OnPropertyChanged(nameof(TextAreaValue));
            }
        }

        private ServiceMeasurementFieldVisibility _visibility;
        public ServiceMeasurementFieldVisibility Visibility
        {
            get => _visibility;

            set
            {
                if (value == _visibility)
                    return;

                _visibility = value;

                OnPropertyChanged(nameof(Visibility));
            }
        }

        private bool _isValueChanged;
        public bool IsValueChanged
        {
            get => _isValueChanged;

            set
            {
                if (value == _isValueChanged)
                    return;

                _isValueChanged = value;

                OnPropertyChanged(nameof(IsValueChanged));
            }
        }

        private string _originalValue;
        public string OriginalValue
        {
            get => _originalValue;

            set
            {
                if (value == _originalValue)
                    return;

                _originalValue = value;

                OnPropertyChanged(nameof(OriginalValue));
            }
        }

        private string _linkedAttribute;
        public string LinkedAttribute
        {
            get => _linkedAttribute;

            set
            {
                if (value == _linkedAttribute)
                    return;

                _linkedAttribute = value;

                OnPropertyChanged(nameof(LinkedAttribute));
            }
        }

        private int _measurementFieldId;
        public int MeasurementFieldId
        {
            get => _measurementFieldId;
            set
            {
                if (value == _measurementFieldId)
                    return;

                _measurementFieldId = value;
                RaisePropertyChanged(nameof(MeasurementFieldId));
            }
        }

        private CustomFieldType _type;
        public CustomFieldType Type
        {
            get => _type;
            set
            {
                if (value == _type)
                    return;

                _type = value;
                RaisePropertyChanged(nameof(Type));
            }
        }

        private int _width;
        public int Width
        {
            get => _width;
            set
            {
                if (value == _width)
                    return;

                _width = value;
                RaisePropertyChanged(nameof(Width));
            }
        }

        private string _defaultValue;
        /// <summary>
        /// A changed default triggers UpdateValue, so a blank Value picks it up. Assigning the same
        /// default again does nothing; this includes assigning null while the field is still null.
        /// </summary>
        public string DefaultValue
        {
            get => _defaultValue;
            set
            {
                if (value == _defaultValue)
                    return;

                _defaultValue = value;
                RaisePropertyChanged(nameof(DefaultValue));

                UpdateValue();
            }
        }

        /// <summary>
        /// Keeps a non-blank Value; otherwise uses DefaultValue, or an empty string when that is
        /// also blank. For example, Value " " with DefaultValue "5" becomes "5", and null with a
        /// null default becomes "".
        /// </summary>
        private void UpdateValue()
        {
            Value = string.IsNullOrWhiteSpace(Value) ? 
                (string.IsNullOrWhiteSpace(DefaultValue) ? 
                    string.Empty : 
                    DefaultValue)  :
                Value;
        }
        
        private bool _isRequired;
        public bool IsRequired
        {
            get => _isRequired;
            set
            {
                if (value == _isRequired)
                    return;

                _isRequired = value;
                RaisePropertyChanged(nameof(IsRequired));
            }
        }

        private bool _lineBreakAfter;
        public bool LineBreakAfter
        {
            get => _lineBreakAfter;
            set
            {
                if (value == _lineBreakAfter)
                    return;

                _lineBreakAfter = value;
                RaisePropertyChanged(nameof(LineBreakAfter));
            }
        }

        private int _displayOrder;
        public int DisplayOrder
        {
            get => _displayOrder;
            set
            {
                if (value == _displayOrder)
                    return;

                _displayOrder = value;
                RaisePropertyChanged(nameof(DisplayOrder));
            }
        }

        private string[] _dropdownValues;
        /// <summary>
        /// Equals on arrays compares references, so a new array holding the same items still counts
        /// as a change.
        /// </summary>
        public string[] DropdownValues
        {
            get => _dropdownValues;
            set
            {
                if (Equals(value, _dropdownValues))
                    return;

                _dropdownValues = value;
                RaisePropertyChanged(nameof(DropdownValues));
            }
        }
        #endregion


        #region Constructors

        public MeasurementFieldModel()
        {

        }

        /// <summary>
        /// The order of assignments matters. Value is set before DefaultValue, so the default
        /// setter fills only a blank value, and the type-specific handling runs last on the settled
        /// values.
        /// </summary>
        public MeasurementFieldModel(Sydabex.Core.Lib.Models.Measurements.MeasurementFieldModel measurementFieldModel)
        {
            MeasurementFieldId = measurementFieldModel.MeasurementFieldId;
            Type = measurementFieldModel.Type;
            // A blank name falls back to the enum member's name; for example, Type Date gives
            // "Date".
            Name = string.IsNullOrWhiteSpace(measurementFieldModel.Name) ? Type.ToString("G") : measurementFieldModel.Name;
            Width = measurementFieldModel.Width;
            Value = measurementFieldModel.Value;
            // TryParse writes straight into _booleanValue, so the setter then sees an equal value
            // and returns early. Value therefore keeps its source text instead of being rewritten
            // to "True" or "False". Text such as "yes" leaves the flag false.
            BooleanValue = bool.TryParse(Value, out _booleanValue) && BooleanValue; // If anything else neither true nor false -> false
            DefaultValue = measurementFieldModel.DefaultValue;
            IsRequired = measurementFieldModel.IsRequired;
            LineBreakAfter = measurementFieldModel.LineBreakAfter;
            DisplayOrder = measurementFieldModel.DisplayOrder;
            Visibility = measurementFieldModel.Visibility;
            OriginalValue = measurementFieldModel.OriginalValue;
            IsValueChanged = measurementFieldModel.IsValueChanged;
            LinkedAttribute = measurementFieldModel.LinkedAttribute;

            // Needed when the source default equals the field's current default, for example both
            // null. In that case the DefaultValue setter returns early, and this call is what
            // turns a null Value into an empty string.
            UpdateValue();
            // Recomputes the flag from the possibly defaulted Value without any notification; for
            // example, an empty Value with default "true" gives true.
            _booleanValue = bool.TryParse(Value, out _booleanValue) && _booleanValue;

            switch (measurementFieldModel.Type)
            {
                // Parses the source value, not the defaulted one, so a date taken from
                // DefaultValue keeps its text as given. "d" produces the short date pattern of the
                // current culture.
                case CustomFieldType.Date when DateTime.TryParse(measurementFieldModel.Value, out DateTime parsedValue):
                    Value = parsedValue.ToString("d"); // Short date for local culture
                    break;

                // ValidValues is pipe-separated, so "Low|High" gives two options. In every other
                // case DropdownValues stays null.
                case CustomFieldType.Select when !string.IsNullOrWhiteSpace(measurementFieldModel.ValidValues):
                    DropdownValues = measurementFieldModel.ValidValues.Split('|');
                    break;
            }
        }
        #endregion


        #region Methods

        /// <summary>
        /// Sends the current Value for this field id to the measurement init service, which reports
        /// whether the update went through.
        /// </summary>
        public async Task UpdateMeasurementFieldAsync()
        {
            var isValueUpdated = await DependencyResolver.Resolve<IMeasurementInitService>()
                .UpdateMeasurementFieldValueAsync(MeasurementFieldId, Value);

            // IsValueChanged is set only for a field with a linked attribute and an original
            // value, where the sent Value differs from the original by ordinal comparison and the
            // update succeeded. Nothing here sets it back to false.
            if(
                this.LinkedAttribute.IsNotNullOrWhiteSpace() &&
                this.OriginalValue.IsNotNullOrWhiteSpace() &&
                Value != this.OriginalValue &&
                isValueUpdated)
            {
                this.IsValueChanged = true;
            }
        }
        #endregion
    }
}
