/*
 * Holds the settings for a message dialog: icon, alert type, header, message, optional text input
 * or choice list, button captions, and OK and second-button callbacks. Default turns a partly
 * filled instance into a complete one.
 */
namespace EvneZo.Models
{
    using EvneZo.Icons;
    using System;
    using System.Collections.Generic;

    public sealed class MessageBoxOptions
    {
        /// <summary>
        /// A null argument is treated as a fresh instance. The result is always a new object, so
        /// the argument itself is never changed. ShowCancel is not copied, so the result keeps
        /// false, and its effect moves into CancelButton.
        /// </summary>
        public static MessageBoxOptions Default(MessageBoxOptions messageBoxOptions)
        {
            if (messageBoxOptions == null)
            {
                messageBoxOptions = new MessageBoxOptions();
            }

            // A blank OkButton becomes "OK". A blank CancelButton becomes "Cancelar" only when
            // ShowCancel is true, otherwise null; an explicit CancelButton is kept even if
            // ShowCancel is false. A MessageFontSize of 0 becomes 20. For example, with ShowCancel
            // true, CancelButton " " and font 0, the result has "Cancelar" and 20.
            return new MessageBoxOptions
            {
                OkButton = string.IsNullOrWhiteSpace(messageBoxOptions.OkButton) ? "OK" : messageBoxOptions.OkButton,
                CancelButton = string.IsNullOrWhiteSpace(messageBoxOptions.CancelButton) ? (messageBoxOptions.ShowCancel ? "Cancelar" : null) : messageBoxOptions.CancelButton,
                MessageFontSize = messageBoxOptions.MessageFontSize == 0 ? 20 : messageBoxOptions.MessageFontSize,
                DialogIcon = messageBoxOptions.DialogIcon,
                AlertType = messageBoxOptions.AlertType,
                Header = messageBoxOptions.Header,
                Message = messageBoxOptions.Message,
                MessageInput = messageBoxOptions.MessageInput,
                MultilineInput = messageBoxOptions.MultilineInput,
                SelectOptions = messageBoxOptions.SelectOptions,
                SecondButton = messageBoxOptions.SecondButton,
                SecondIcon = messageBoxOptions.SecondIcon,
                SecondClick = messageBoxOptions.SecondClick,
                OkClick = messageBoxOptions.OkClick
            };
        }

        /// <summary>
        ///  Icone da Window Dialog
        /// </summary>
        public PackIconMaterialKind DialogIcon { get; set; } = PackIconMaterialKind.InformationOutline;

        /// <summary>
        ///  Icone do 2 Button Primário Usado no cancelar
        /// </summary>
        public PackIconMaterialKind SecondIcon { get; set; } = PackIconMaterialKind.CheckboxMarkedOutline;

        public AlertType AlertType { get; set; } = AlertType.Info;

        public string Header { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// Zero means unset; Default replaces it with 20.
        /// </summary>
        public int MessageFontSize { get; set; } = 0;

        public string MessageInput { get; set; } = null;

        public IEnumerable<string> SelectOptions { get; set; } = null;

        public bool MultilineInput { get; set; } = false;

        public string OkButton { get; set; }

        public string SecondButton { get; set; }

        public string CancelButton { get; set; }

        public bool ShowCancel { get; set; }

        /// <summary>
        /// SecondClick and OkClick are public fields rather than properties; Default copies both
        /// delegates as they are.
        /// </summary>
        public Func<bool> SecondClick = null;

        public Func<bool> OkClick = null;
    }
}
