/*
 * Pairs an integer device Id with a ConnectionId string.
 */
using System.Text.Json;



namespace EvneZo.Service.Entities
{
    public class Device
    {
        public int Id { get; set; }

        public string ConnectionId { get; set; }

    }
}
