/*
 * Two privacy-access settings whose setters go through the base class's SetProperty, alongside an
 * Id kept as a plain auto-property.
 */
using EvneZo.MVVM;

namespace EvneZo.Models
{
    public sealed class RGPD : NotifyPropertyChanged
    {
        private bool logPrivateDataAccess;
        private bool fillReasonForPrivateDataAccess;
        public int Id { get; set; }

        public bool LogPrivateDataAccess
        {
            get => logPrivateDataAccess;
            set => SetProperty(ref logPrivateDataAccess, value);
        }

        /// <summary>
        /// Independent of LogPrivateDataAccess; nothing here forces one when the other is set.
        /// </summary>
        public bool FillReasonForPrivateDataAccess
        {
            get => fillReasonForPrivateDataAccess;
            set => SetProperty(ref fillReasonForPrivateDataAccess, value);
        }
    }
}
