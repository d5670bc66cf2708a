/*
 * Turns a user's open draft document headers into JSON and back, with Parse and Stringify sharing
 * one set of serializer settings.
 */
using EvneZo.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace EvneZo.Models
{
    /// <summary>
    /// The JSON kept in table CacheDocument(UserId, JSON): the open draft documents of a user.
    /// </summary>
    public static class CacheDocument
    {
        /// <summary>
        /// Reference loops are skipped instead of throwing, and null properties are left out of the
        /// JSON.
        /// </summary>
        private static readonly JsonSerializerSettings Settings = new()
        {
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            NullValueHandling = NullValueHandling.Ignore
        };

        public static IEnumerable<DocumentHeader> Parse(string json)
        {
            // JSON text "null" or empty text yields null, which becomes an empty list so callers
            // can enumerate.
            return JsonConvert.DeserializeObject<List<DocumentHeader>>(json, Settings) ?? new List<DocumentHeader>();
        }

        public static string Stringify(IEnumerable<DocumentHeader> documents)
        {
            // A null list is written as "[]", which Parse reads back as an empty list.
            return JsonConvert.SerializeObject(documents ?? Array.Empty<DocumentHeader>(), Settings);
        }
    }
}
