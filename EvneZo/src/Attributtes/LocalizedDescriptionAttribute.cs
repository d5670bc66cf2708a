/*
 * Supplies DescriptionAttribute text looked up from a resource type at read time; each read of
 * Description asks a ResourceManager built from that type for the stored key.
 */
using System.ComponentModel;
using System.Resources;

namespace EvneZo.Attributtes
{
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        private readonly ResourceManager _resourceManager;

        private readonly string _resourceKey;

        public LocalizedDescriptionAttribute(string resourceKey, Type resourceType)
        {
            _resourceManager = new ResourceManager(resourceType);
            _resourceKey = resourceKey;
        }

        public override string Description
        {
            get
            {
                string? resource_description = _resourceManager.GetString(_resourceKey);
                // A missing, empty or whitespace resource yields the key in double brackets, e.g.
                // key Save gives [[Save]], so a gap shows up instead of blank text.
                return string.IsNullOrWhiteSpace(resource_description)
                            ? string.Format("[[{0}]]", _resourceKey)
                            : resource_description;
            }
        }
    }
}
