/*
 * Links one expense to a reimbursement, with its value, kilometres, notes, action log and int
 * flags for authorisation and payment. The employee is nested as a FuncionarioDTO rather than kept
 * only as a code.
 */
using System;

namespace Torrinia.DTO
{
    public class ReembolsoDespesaDTO
    {
        public int CodReembolsoDespesa { get; set; }
        public int CodReembolso { get; set; }
        public int CodDespesa { get; set; }
        public int CodEmpr { get; set; }
        public DateTime DtHrCadReembolsoDespesa { get; set; }
        public decimal ValorDespesa { get; set; }
        public FuncionarioDTO Funcionario { get; set; }
        public string Observacao { get; set; }
        public string LogAcoes { get; set; }
        public int FlagAutorizado { get; set; }
        public decimal QtdKm { get; set; }
        public int Pago { get; set; }
    }
}
