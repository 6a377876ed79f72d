namespace Intuit.FenriVex.UTM
{
    /// <summary>
    /// Reporting periods of a tax agency: how often it is reported, and the month a period
    /// ends in.
    /// </summary>
    static class Periods
    {
        public enum ReportingPeriodType
        {
            RP_UNITIALIZED = -1,
            RP_MONTHLY = 0,
            RP_QUARTERLY = 1,
            RP_ANNUALLY = 2,
            RP_JANUARY = 3,
            RP_FEBRUARY = 4,
            RP_MARCH = 5,
            RP_APRIL = 6,
            RP_MAY = 7,
            RP_JUNE = 8,
            RP_JULY = 9,
            RP_AUGUST = 10,
            RP_SEPTEMBER = 11,
            RP_OCTOBER = 12,
            RP_NOVEMBER = 13,
            RP_DECEMBER = 14,
        }
    }
}
