/*
 * Holds one client type of a company: its name, an int active flag and its registration time.
 */
using System;

namespace Torrinia.DTO
{
    public class TipoClienteDTO
    {
        public int CodTipoCliente { get; set; }
        public int CodEmpr { get; set; }
        public string NomeTipoCliente { get; set; }
        public int FlagAtivoTipoCliente { get; set; }
        public DateTime DtHrCadTipoCliente { get; set; }
    }
}
