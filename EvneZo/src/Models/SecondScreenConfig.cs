/*
 * Settings for a second display: which screen to use, an images folder with a timer, two message
 * texts and a flag for showing the document. Every setting except Id routes its setter through the
 * base class's SetProperty. ImagesTimer is a plain int with no unit or lower bound defined here.
 */
using EvneZo.MVVM;

namespace EvneZo.Models
{
    public sealed class SecondScreenConfig : NotifyPropertyChanged
    {
        private string screenName;
        private string imagesFolder;
        private int imagesTimer;
        private string displayMessage;
        private string closedMessage;
        private bool showDocument;

        public int Id { get; set; }

        public string ScreenName
        {
            get => screenName;
            set => SetProperty(ref screenName, value);
        }

        public string ImagesFolder
        {
            get => imagesFolder;
            set => SetProperty(ref imagesFolder, value);
        }

        public int ImagesTimer
        {
            get => imagesTimer;
            set => SetProperty(ref imagesTimer, value);
        }

        public string DisplayMessage
        {
            get => displayMessage;
            set => SetProperty(ref displayMessage, value);
        }

        public string ClosedMessage
        {
            get => closedMessage;
            set => SetProperty(ref closedMessage, value);
        }

        public bool ShowDocument
        {
            get => showDocument;
            set => SetProperty(ref showDocument, value);
        }
    }
}
