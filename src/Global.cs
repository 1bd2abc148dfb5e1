/*
 * Turns a time period name into the TimePeriod enum, and declares the time period and mail server
 * type enums.
 */
using System;

namespace DigitalDBA 
{
    /// <summary>
    /// Summary description for TimePeriod.
    /// </summary>
    public class TimePeriodBuilder
    {
        public TimePeriodBuilder()
        {
        }
        #region Public Static Methods
        /// <summary>
        /// Matching is exact and case-sensitive, so null, empty or unknown names fall back to Days;
        /// for example, "minutes" yields Days.
        /// </summary>
        public static TimePeriod TimePeriod(string timeperiod)
        {
           
            switch (timeperiod)
            {
                case "Minutes":
                    return DigitalDBA.TimePeriod.Minutes;
                case "Hours":
                    return DigitalDBA.TimePeriod.Hours;
                case "Days":
                    return DigitalDBA.TimePeriod.Days;
                default:
                    return DigitalDBA.TimePeriod.Days;
            }
            
        }
        #endregion
    }
    /// <summary>
    /// Enum for various mail server types
    /// </summary>
    public enum MailServerType
    {
        BuiltIn,
        SMTP

    }
    public enum TimePeriod
    {
        /// <summary>
        /// The explicit values 0 to 2 give each period a fixed number.
        /// </summary>
        Minutes=0,
        Hours=1,
        Days=2
    }
}
