using EvneZo.MVVM;

namespace EvneZo.Models
{
    /// <summary>
    /// Credenciais AT
    /// </summary>
    public sealed class ATCredentials : NotifyPropertyChanged
    {
        /// <summary>
        /// Only Password raises change notification. Id, DeviceId, SavePassword and CommandTemplate
        /// are plain auto-properties, so bound views won't see their changes.
        /// </summary>
        private string password;

        /// <summary>
        /// Id das credenciais (sempre com valor 1)
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Id do dispositivo
        /// </summary>
        public int DeviceId { get; set; }

        /// <summary>
        /// Memorizar credenciais
        /// </summary>
        public bool SavePassword { get; set; }

        /// <summary>
        /// Password AT
        /// </summary>
        public string Password { get { return password; } set { SetProperty(ref password, value); } }

        /// <summary>
        /// Template da comunicação
        /// </summary>
        public string CommandTemplate { get; set; }
    }
}
