using System;

namespace EvneZo.Models
{
    /// <summary>
    /// Numbering differs from DocumentType from 6 on: RC is 13 here but 21 there, while GT is 7 in
    /// both.
    /// </summary>
    public enum ReportType
    {
        FT = 1,
        FS = 2,
        FR = 3,
        ND = 4,
        NC = 5,
        OC = 6,
        GT = 7,
        GR = 8,
        PS = 9, // Fecho Diário
        GA = 10,
        GC = 11,
        GD = 12,
        RC = 13, // Recibo

        /// <summary>
        /// Values from 14 on are layout variants of the types above.
        /// </summary>
        FSPS = 14, // Fatura Simplificada papel simples
        NCPS = 15, // Nota de crédito papel simples
        NDPS = 16, // Nota de débito papel simples
        RCPS = 17, // Recibo papel simples
        DCPS = 18, // Documento de caixa papel simples

        FTA5 = 19, // Factura A5
        FSA5 = 20, // Factura Simplificada A5
        FRA5 = 21, // Factura/Recibo A5
        NDA5 = 22, // Nota de débito A5
        NCA5 = 23, // Nota de crédito A5
        OCA5 = 24, // Orçamento A5
        GTA5 = 25, // Guia de transporte A5
        GRA5 = 26, // Guia de remessa A5
        GAA5 = 27, // Guia de retorno A5
        GCA5 = 28, // Guia de consignação A5
        GDA5 = 29, // Guia de devolução A5
        RCA5 = 30, // Recibo A5
        FSCP = 31,
    }
}
