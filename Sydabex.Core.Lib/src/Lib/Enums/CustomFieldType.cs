namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Type of a measurement field. The editor names and the validator names of one kind share a value.
    /// </summary>
    public enum CustomFieldType
    {
        Text = 0,
        NumericWhole = 1,
        Integer = NumericWhole,
        NumericDecimal = 2,
        Double = NumericDecimal,
        Date = 3,
        DateTime = Date,
        Checkbox = 4,
        Boolean = Checkbox,
        MultipleChoice = 5,
        Select = MultipleChoice,
        DropDown = MultipleChoice,
        List = MultipleChoice,
        TextArea = 6,
        Label = 7,
        String = 8,
        ValueLookup = 9
    }
}
