/*
 * Document type codes with explicit numbers. Values 13 and 18 to 20 are skipped, so the numbering
 * is not contiguous.
 */
using System;

namespace EvneZo.Models
{
    public enum DocumentType
    {
        FT = 1,
        FS = 2,
        FR = 3,
        ND = 4,
        NC = 5,
        OR = 6,
        GT = 7,
        GR = 8,
        GA = 9,
        GC = 10,
        GD = 11,
        RG = 12,
        CM = 14,
        NE = 15,
        FC = 16,
        CC = 17,
        RC = 21
    }
}
