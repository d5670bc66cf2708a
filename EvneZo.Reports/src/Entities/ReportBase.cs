/*
 * Root of the report data classes, giving each report the moment of printing and fixed software
 * name and certification texts.
 */
using System;

namespace EvneZo.Reports.Entities
{
    public class ReportBase
    {
        /// <summary>
        /// Read anew on every access, so two reads during one render can differ; the value is local
        /// time.
        /// </summary>
        public DateTime CurrentDate
        {
            get
            {
                return DateTime.Now;
            }
        }

        public string SoftwareName { get; } = EvneZoBillingReport.SOFTWARE_NAME;
        public string SoftwareCertification { get; } = EvneZoBillingReport.SOFTWARE_CERTIFICATION;
    }
}
