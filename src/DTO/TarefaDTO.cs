/*
 * Describes a task assigned to an employee for a customer, with descriptions, notes and its
 * registration, check-in and check-out times.
 */
using System;

namespace Torrinia.DTO
{
    public class TarefaDTO
    {
        public int CodTarefa { get; set; }
        public int CodCli { get; set; }
        public int CodFunc { get; set; }
        public int CodEmpr { get; set; }
        /// <summary>0 aberta, 1 finalizada; -1 no filtro do relatório quer dizer qualquer uma.</summary>
        public int FlagFinalizadaTarefa { get; set; }
        public string DescricaoTarefa { get; set; }
        public string DescricaoServico { get; set; }
        public string Observacoes { get; set; }
        public DateTime DtHrCadTarefa { get; set; }
        /// <summary>
        /// DateTime is not nullable, so an unset check-in or check-out time stays
        /// DateTime.MinValue.
        /// </summary>
        public DateTime DtHrCheckIn { get; set; }
        public DateTime DtHrCheckOut { get; set; }
    }
}
