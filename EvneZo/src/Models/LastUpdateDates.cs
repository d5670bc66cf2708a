using System;
using System.Data.SqlTypes;

namespace EvneZo.Models
{
    /// <summary>
    /// Contém as datas da última actualização efectuada por cada grupo de informação
    /// </summary>
    public sealed class LastUpdateDates
    {
        public DateTime LastUpdateDate { get; set; } //- Data do servidor do última sincronização
        public DateTime LastUpdateCustomerDate { get; set; } //- Data do cliente da última sincronização
        public DateTime LastUpdateReportsDate { get; set; }
        public DateTime LastUpdateProductsDate { get; set; }
        public DateTime LastUpdateBillingDate { get; set; }

        /// <summary>
        /// Sincronização de dispositivos para bases de dados SQL Server, servidor remoto
        /// </summary>
        public void NormalizeDates()
        {
            // Not idempotent: each call moves every set date back one more hour, so call it once
            // per sync.
            LastUpdateDate = GetNormalizedDate(LastUpdateDate);
            LastUpdateCustomerDate = GetNormalizedDate(LastUpdateCustomerDate);
            LastUpdateReportsDate = GetNormalizedDate(LastUpdateReportsDate);
            LastUpdateProductsDate = GetNormalizedDate(LastUpdateProductsDate);
            LastUpdateBillingDate = GetNormalizedDate(LastUpdateBillingDate);
        }

        /// <summary>
        /// Normaliza as datas
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        private DateTime GetNormalizedDate(DateTime date)
        {
            // DateTime.MinValue lies below the earliest value SQL Server datetime accepts, so an
            // unset date becomes SqlDateTime.MinValue. Any other date steps back one hour, so
            // 10:00 becomes 09:00.
            if (date == DateTime.MinValue)
                date = SqlDateTime.MinValue.Value;
            else
                date = date.AddHours(-1);
            return date;
        }
    }
}
