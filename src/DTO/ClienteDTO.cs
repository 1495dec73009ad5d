/*
 * Carries one customer's registration data: document and names, phone, an address split into
 * street, number, complement, district, city, UF code and CEP, email, active flag, registration
 * time and decimal coordinates. The linked employee travels as a whole FuncionarioDTO.
 */
using System;

namespace Torrinia.DTO
{
    public class ClienteDTO
    {
        public int CodCli { get; set; }
        public string CgcCpfCli { get; set; }
        public string RazaoCli { get; set; }
        public string NReduzCli { get; set; }
        public string IeCli { get; set; }
        public string Tel1Cli { get; set; }
        public string LogrEnd { get; set; }
        public string ComplEnd { get; set; }
        public string NumEnd { get; set; }
        public string BairroEnd { get; set; }
        public string CidadeEnd { get; set; }
        public string CodUf { get; set; }
        public string Cep { get; set; }
        public string Email { get; set; }
        public int FlagAtivoCli { get; set; }
        public DateTime DtHrCadCli { get; set; }
        public decimal LatitudeEnd { get; set; }
        public decimal LongitudeEnd { get; set; }
        public FuncionarioDTO Funcionario { get; set; }
    }
}
