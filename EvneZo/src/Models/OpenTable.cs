/*
 * Records a table opening: the table, how many people, the user, open and close times, the linked
 * document, a print log and printed lines.
 */
using System;
using System.Collections.Generic;

namespace EvneZo.Models
{
    public sealed class OpenTable
    {
        public int Id { get; set; }

        public int TableId { get; set; }

        public int TableDeviceId { get; set; }

        public int NumberOfPersons { get; set; }

        public string UserId { get; set; }

        public DateTime OpenAt { get; set; }

        public DateTime CloseAt { get; set; }

        public int DocId { get; set; }

        public int DocDeviceId { get; set; }

        public string PrintLog { get; set; }

        public IEnumerable<DocumentLine> PrintedLines { get; set; }
    }
}
