/*
 * Range checks for holiday date fields, where each subclass supplies exclusive bounds and a fixed
 * message. HolidayValidator.Validate passes a value only when it lies strictly between ValueFrom
 * and ValueTo. The bounds therefore sit one outside the allowed range, so DayValidator's 0 and 32
 * allow 1 to 31.
 */
using System;
using BOSCommon.Interfaces;
using BOSCommon.Node.Common;

namespace BOSConfig.Validators.General;

public abstract class HolidayValidator : IValidationAttribute
{
    public abstract string Message { get; set; }
    public abstract int ValueFrom { get; }
    public abstract int ValueTo { get; }

    public bool Validate(NodeHost host, object value)
    {
        try
        {
            // Only a boxed int unboxes here; null, long or string values throw and are rejected by
            // the catch.
            var intValue = (int)value;
            if (intValue > ValueFrom && intValue < ValueTo)
                return true;
        }
        catch (Exception)
        {
            return false;
        }

        return false;
    }
}

public class DayValidator: HolidayValidator
{
    public override int ValueFrom => 0;
    public override int ValueTo => 32;
    public override string Message
    {
        get { return "Day value should be from 1 to 31.";}
        // The setter discards any assignment, so the message cannot be replaced.
        set { }
    }
}

public class MonthValidator: HolidayValidator
{
    public override int ValueFrom => 0;
    public override int ValueTo => 13;
    public override string Message
    {
        get { return "Month value should be from 1 to 12.";}
        set { }
    }
}

public class WeekOfMonthValidator: HolidayValidator
{
    public override int ValueFrom => 0;
    /// <summary>
    /// Bounds 0 and 6 allow weeks 1 to 5.
    /// </summary>
    public override int ValueTo => 6;
    public override string Message
    {
        get { return "Week of month value should be from 1 to 5.";}
        set { }
    }
}

public class DaysAfterHolidayValidator: HolidayValidator
{
    /// <summary>
    /// Bounds -401 and 401 allow -400 through 400, including 0.
    /// </summary>
    public override int ValueFrom => -401;
    public override int ValueTo => 401;
    public override string Message
    { 
        get { return "Value should be from -400 to 400."; }
        set { }
    }
}

public class FixedDateStartYearValidator : HolidayValidator
{
    public override int ValueFrom => 0;
    public override int ValueTo => 3001;
    public override string Message
    {
        get { return "Value should be from 1 to 3000."; }
        set { }
    }
}

public class FixedDayXYearsValidator : HolidayValidator
{
    public override int ValueFrom => 0;
    public override int ValueTo => 101;
    public override string Message
    {
        get { return "Value should be from 1 to 100."; }
        set { }
    }
}
