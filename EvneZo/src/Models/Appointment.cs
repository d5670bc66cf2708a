using System;
using EvneZo.MVVM;

namespace EvneZo.Models
{
    /// <summary>
    /// Representa um compromisso
    /// </summary>
    public sealed class Appointment : NotifyPropertyChanged
    {
        #region Internal Variables

        /// <summary>
        /// DeviceId and CreationDate are plain auto-properties, so changing them raises no change
        /// notification.
        /// </summary>
        private int id;
        private DateTime startDate;
        private DateTime endDate;
        private string subject;
        private string notes;
        private string location;

        #endregion Internal Variables

        #region Properties

        /// <summary>
        /// Id do compromisso
        /// </summary>
        public int Id { get { return id; } set { SetProperty(ref id, value); } }

        /// <summary>
        /// Id do dispositivo que criou o registo
        /// </summary>
        public int DeviceId { get; set; }

        /// <summary>
        /// Assunto do compromisso
        /// </summary>
        public string Subject { get { return subject; } set { SetProperty(ref subject, value); } }

        /// <summary>
        /// Notas do compromisso
        /// </summary>
        public string Notes { get { return notes; } set { SetProperty(ref notes, value); } }

        /// <summary>
        /// Local do compromisso
        /// </summary>
        public string Location { get { return location; } set { SetProperty(ref location, value); } }

        /// <summary>
        /// Data de início do compromisso
        /// </summary>
        public DateTime StartDate { get { return startDate; } set { SetProperty(ref startDate, value); } }

        /// <summary>
        /// Data de fim do compromisso
        /// </summary>
        public DateTime EndDate { get { return endDate; } set { SetProperty(ref endDate, value); } }

        /// <summary>
        /// Data de criação do registo
        /// </summary>
        public DateTime CreationDate { get; set; }

        #endregion Properties

        /// <summary>
        /// Hora do compromisso inicial
        /// </summary>
        public DateTime StartTime
        {
            // The getter returns the whole StartDate with its date part, not just the time of day.
            get
            {
                return startDate;
            }
            set
            {
                // Keeps the day of StartDate and takes only hour, minute and second from value;
                // milliseconds are dropped and Kind becomes Unspecified. If StartDate is unset,
                // the result falls on DateTime.MinValue's day.
                value = new DateTime(StartDate.Year, StartDate.Month, StartDate.Day, value.Hour, value.Minute, value.Second);
                StartDate = value;
            }
        }

        /// <summary>
        /// Hora do compromisso final
        /// </summary>
        public DateTime EndTime
        {
            get
            {
                return endDate;
            }
            set
            {
                // Same rule as StartTime: EndDate's day is kept and value's time is applied. For
                // example, value 14:30:15 on any day gives EndDate's day at 14:30:15.
                value = new DateTime(EndDate.Year, EndDate.Month, EndDate.Day, value.Hour, value.Minute, value.Second);
                EndDate = value;
            }
        }
    }
}
