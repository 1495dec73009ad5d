/*
 * Describes a profile row: code, NomPerfil name, int active flag and registration time.
 */
using System;

namespace Torrinia.DTO
{
    public class PerfilDTO
    {
        public int CodPerfil { get; set; }
        public string NomPerfil { get; set; }
        public int FlagAtivoPerfil { get; set; }
        public DateTime DtHrCadPerfil { get; set; }
    }
}
