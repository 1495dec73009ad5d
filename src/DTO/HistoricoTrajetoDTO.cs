/*
 * Records one position sample of a user within a company: a timestamp with decimal latitude and
 * longitude.
 */
using System;

namespace Torrinia.DTO
{
    public class HistoricoTrajetoDTO
    {
        public int CodEmpr { get; set; }
        public int CodUsu { get; set; }
        public DateTime DtHrHistorico { get; set; }
        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }
    }
}
