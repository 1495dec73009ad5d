/*
 * Describes a company login account with its profile and default start and end addresses with
 * coordinates. UsuarioDAO fills LogradouroIni and LogradouroFim from the LogradouroPadraoIni and
 * LogradouroPadraoFim columns and never reads SenhaUsu back.
 */
using System;

namespace Torrinia.DTO
{
    public class UsuarioDTO
    {
        public int CodUsu { get; set; }
        public int CodEmpr { get; set; }
        public PerfilDTO Perfil { get; set; }
        public string LoginUsu { get; set; }
        public string SenhaUsu { get; set; }
        public DateTime DtInclusaoUsu { get; set; }
        public int FlagAtivoUsu { get; set; }
        public string LogradouroIni { get; set; }
        public decimal LatitudeLogIni { get; set; }
        public decimal LongitudeLogIni { get; set; }
        public string LogradouroFim { get; set; }
        public decimal LatitudeLogFim { get; set; }
        public decimal LongitudeLogFim { get; set; }
    }
}
