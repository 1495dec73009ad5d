/*
 * Holds one expense type of a company: its name, an int active flag and its registration time.
 */
using System;

namespace Torrinia.DTO
{
    public class TipoDespesaDTO
    {
        public int CodTipoDespesa { get; set; }
        public int CodEmpr { get; set; }
        public string NomeDespesa { get; set; }
        public int FlagAtivoTipoDespesa { get; set; }
        public DateTime DtHrCadTipoDespesa { get; set; }
    }
}
