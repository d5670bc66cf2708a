using CommunityToolkit.Mvvm.ComponentModel;
using Newtonsoft.Json;

namespace EvneZo.MVVM
{
    /// <summary>
    /// Implements property change notification for decorated UI entity models.
    /// </summary>
    public abstract class BindableBase : ObservableValidator
    {
        /// <summary>
        /// Not serialized by either JSON library, so it never reaches saved or sent payloads.
        /// </summary>
        private bool onUpdate;
        /// <summary>
        /// Update state flag of the object; excluded from JSON serialization.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public bool OnUpdate
        {
            get => onUpdate;
            set { SetProperty(ref onUpdate, value); }
        }
    }
}
