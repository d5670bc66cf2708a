/*
 * Has no members, so an images element reads into an empty instance.
 */
using System.Xml.Serialization;

namespace EvneZo.Models.Ecommerce
{
    public sealed class Images
    {
    }
}
