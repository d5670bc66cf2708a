/*
 * Tax exemption reasons, each pairing a short Code with a billing text, a fuller legal citation
 * and an IsActive flag. ToString renders them as "Code - BillingDetail (LegalCode)", and
 * GenerateData supplies the built-in list. That list is built fresh on every call, so changes a
 * caller makes to the returned objects do not carry over to the next call.
 */
using System.Collections.Generic;

namespace EvneZo.Models
{
    public sealed class TaxExemption
    {
        /// <summary>
        /// Ids run 1 to 31 in list order and do not follow code order: M99 has Id 17 and M19 has Id
        /// 29.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Unique across the list, unlike BillingDetail, so it can identify an entry.
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// Repeats across entries; "IVA - autoliquidação" appears for many codes, so this text
        /// cannot tell entries apart.
        /// </summary>
        public string BillingDetail { get; set; }
        /// <summary>
        /// Some entries join several citations in one string with "|", as M03 and M08 do.
        /// </summary>
        public string LegalCode { get; set; }
        /// <summary>
        /// Only M03 and M08 are false in the built-in list; every other entry is true.
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// For M04 this gives "M04 - Isento Artigo 13.º do CIVA (Artigo 13.º do CIVA)"; a null part
        /// is concatenated as empty text.
        /// </summary>
        public override string ToString()
        {
            return Code + " - " + BillingDetail + " (" + LegalCode + ")";
        }
        /// <summary>
        /// Returns a new 31-entry array each time, inactive entries included, so callers that want
        /// only usable reasons must filter on IsActive.
        /// </summary>
        public static IEnumerable<TaxExemption> GenerateData()
        {
            // Entries are not sorted by Code: M99 comes before M20, and M19, M26 and M34 are
            // appended at the end, so look entries up by Code or Id, not by position.
            return new[]
            {
                new TaxExemption{ Id = 1, Code = "M01", IsActive = true, BillingDetail = "Artigo 16.º n.º 6 do CIVA", LegalCode= "Artigo 16.º n.º 6 alíneas a) a d) do CIVA" },
                new TaxExemption{ Id = 2, Code = "M02", IsActive = true, BillingDetail = "Artigo 6.º do Decreto-Lei n.º 198/90, de 19 de junho", LegalCode= "Artigo 6.º do Decreto-Lei n.º 198/90, de 19 de junho" },
                new TaxExemption{ Id = 3, Code = "M03", IsActive = false, BillingDetail = "Exigibilidade de caixa", LegalCode= "Decreto - Lei n.º 204 / 97, de 9 de agosto| Decreto - Lei n.º 418 / 99, de 21 de outubro| Lei n.º 15 / 2009, de 1 de abril" },
                new TaxExemption{ Id = 4, Code = "M04", IsActive = true, BillingDetail = "Isento Artigo 13.º do CIVA", LegalCode= "Artigo 13.º do CIVA" },
                new TaxExemption{ Id = 5, Code = "M05", IsActive = true, BillingDetail = "Isento Artigo 14.º do CIVA", LegalCode= "Artigo 14.º do CIVA" },
                new TaxExemption{ Id = 6, Code = "M06", IsActive = true, BillingDetail = "Isento Artigo 15.º do CIVA", LegalCode= "Artigo 15.º do CIVA" },
                new TaxExemption{ Id = 7, Code = "M07", IsActive = true, BillingDetail = "Isento Artigo 9.º do CIVA", LegalCode= "Artigo 9.º do CIVA" },
                new TaxExemption{ Id = 8, Code = "M08", IsActive = false, BillingDetail = "IVA-autoliquidação", LegalCode= "Artigo 2.º n.º 1 alínea i), j) ou l) do CIVA | Artigo 6.º do CIVA | Decreto - Lei n.º 21 / 2007, de 29 de janeiro| Decreto - Lei n.º 362 / 99, de 16 de setembro| Artigo 8.º do RITI" },
                new TaxExemption{ Id = 9, Code = "M09", IsActive = true, BillingDetail = "IVA - não confere direito a dedução", LegalCode= "Artigo 62.º alínea b) do CIVA" },
                new TaxExemption{ Id = 10, Code = "M10", IsActive = true, BillingDetail = "IVA - Regime de isenção", LegalCode= "Artigo 57.º do CIVA" },
                new TaxExemption{ Id = 11, Code = "M11", IsActive = true, BillingDetail = "Regime particular do tabaco", LegalCode= "Decreto-Lei n.º 346/85, de 23 de agosto" },
                new TaxExemption{ Id = 12, Code = "M12", IsActive = true, BillingDetail = "Regime da margem de lucro-Agências de viagens", LegalCode= "Decreto-Lei n.º 221/85, de 3 de julho" },
                new TaxExemption{ Id = 13, Code = "M13", IsActive = true, BillingDetail = "Regime da margem de lucro-Bens em segunda mão", LegalCode= "Decreto-Lei n.º 199/96, de 18 de outubro" },
                new TaxExemption{ Id = 14, Code = "M14", IsActive = true, BillingDetail = "Regime da margem de lucro-Objetos de arte", LegalCode= "Decreto-Lei n.º 199/96, de 18 de outubro" },
                new TaxExemption{ Id = 15, Code = "M15", IsActive = true, BillingDetail = "Regime da margem de lucro-Objetos de coleção e antiguidades", LegalCode= "Decreto-Lei n.º 199/96, de 18 de outubro" },
                new TaxExemption{ Id = 16, Code = "M16", IsActive = true, BillingDetail = "Isento Artigo 14.º do RITI", LegalCode= "Artigo 14.º do RITI" },
                new TaxExemption{ Id = 17, Code = "M99", IsActive = true, BillingDetail = "Não sujeito; não tributado", LegalCode= "Outras situações de não liquidação do imposto(Exemplos: artigo 2.º, n.º 2; artigo 3.º, n.ºs 4, 6 e 7; artigo 4.º, n.º 5, todos do CIVA)" },
                new TaxExemption{ Id = 18, Code = "M20", IsActive = true, BillingDetail = "IVA - Regime forfetário", LegalCode= "Artigo 59.º-D n.º2 do CIVA" },
                new TaxExemption{ Id = 19, Code = "M21", IsActive = true, BillingDetail = "IVA – não confere direito à dedução", LegalCode= "Artigo 72.º n.º 4 do CIVA" },
                new TaxExemption{ Id = 20, Code = "M25", IsActive = true, BillingDetail = "Mercadorias à consignação", LegalCode= "Artigo 38.º n.º 1 alínea a)" },
                new TaxExemption{ Id = 21, Code = "M30", IsActive = true, BillingDetail = "IVA - autoliquidação", LegalCode= "Artigo 2.º n.º 1 alínea i) do CIVA" },
                new TaxExemption{ Id = 22, Code = "M31", IsActive = true, BillingDetail = "IVA - autoliquidação", LegalCode= "Artigo 2.º n.º 1 alínea j) do CIVA" },
                new TaxExemption{ Id = 23, Code = "M32", IsActive = true, BillingDetail = "IVA - autoliquidação", LegalCode= "Artigo 2.º n.º 1 alínea l) do CIVA" },
                new TaxExemption{ Id = 24, Code = "M33", IsActive = true, BillingDetail = "IVA - autoliquidação", LegalCode= "Artigo 2.º n.º 1 alínea m) do CIVA" },
                new TaxExemption{ Id = 25, Code = "M40", IsActive = true, BillingDetail = "IVA - autoliquidação", LegalCode= "Artigo 6.º n.º 6 alínea a) do CIVA, a contrário" },
                new TaxExemption{ Id = 26, Code = "M41", IsActive = true, BillingDetail = "IVA - autoliquidação", LegalCode= "Artigo 8.º n.º 3 do RITI" },
                new TaxExemption{ Id = 27, Code = "M42", IsActive = true, BillingDetail = "IVA - autoliquidação", LegalCode= "Decreto-Lei n.º 21/2007, de 29 de janeiro" },
                new TaxExemption{ Id = 28, Code = "M43", IsActive = true, BillingDetail = "IVA - autoliquidação", LegalCode= "Decreto-Lei n.º 362/99, de 16 de setembro" },
                new TaxExemption{ Id = 29, Code = "M19", IsActive = true, BillingDetail = "Outras isenções", LegalCode= "Isenções temporárias determinadas em diploma próprio" },
                new TaxExemption{ Id = 30, Code = "M26", IsActive = true, BillingDetail = "Isenção de IVA com direito à dedução no cabaz alimentar", LegalCode= "Lei n.º 17/2023, de 14 de abril" },
                new TaxExemption{ Id = 31, Code = "M34", IsActive = true, BillingDetail = "IVA - autoliquidação", LegalCode= "Artigo 2.º n.º 1 alínea n) do CIVA" }
            };
        }
    }
}
