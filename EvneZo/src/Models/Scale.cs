/*
 * Holds the settings of a serial weighing scale. Name, open and close sequences, protocol, data
 * logging and refresh interval are set through SetProperty, while the screen offset and connector
 * path are plain auto-properties.
 */
using EvneZo.MVVM;

namespace EvneZo.Models
{
    /// <summary>
    /// Serial weighing scale settings; IP and Port are plain properties and raise no change
    /// notification.
    /// </summary>
    public sealed class Scale : SerialDevice
    {
        /// <summary>
        /// Backing fields for the properties below; assign through the properties so that
        /// SetProperty runs instead of bypassing it.
        /// </summary>
        string openSequence;
        string closeSequence;
        string name;
        ScaleProtocol comunitationProtocol;
        bool logData;
        int refreshWeightInterval;

        public string Name
        {
            get { return this.name; }
            // nameof keeps the name passed to SetProperty in step with the property if it is
            // renamed.
            set { this.SetProperty(ref name, value, nameof(Name)); }
        }

        public string OpenSequence
        {
            get { return this.openSequence; }
            set { this.SetProperty(ref openSequence, value, nameof(OpenSequence)); }
        }

        public string CloseSequence
        {
            get { return this.closeSequence; }
            set { this.SetProperty(ref closeSequence, value, nameof(CloseSequence)); }
        }

        public ScaleProtocol ComunitationProtocol
        {
            get { return this.comunitationProtocol; }
            set { this.SetProperty(ref comunitationProtocol, value, nameof(ComunitationProtocol)); }
        }

        public bool LogData
        {
            get { return this.logData; }
            set { this.SetProperty(ref logData, value, nameof(LogData)); }
        }

        /// <summary>
        /// No range check here: zero or negative values are stored as given.
        /// </summary>
        public int RefreshWeightInterval
        {
            get { return this.refreshWeightInterval; }
            set { this.SetProperty(ref refreshWeightInterval, value, nameof(RefreshWeightInterval)); }
        }

        /// <summary>
        /// Like IP and Port, a plain auto-property with no change notification.
        /// </summary>
        public int ScreenOffsetY { get; set; }

        public string IP { get; set; }
        public int Port { get; set; }
        /// <summary>
        /// The Dibal ScaleConnector program that ScaleDibalService starts; empty keeps its usual
        /// Windows path.
        /// </summary>
        public string ScaleConnectorPath { get; set; }
    }
}
