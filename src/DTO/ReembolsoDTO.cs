/*
 * Describes one reimbursement tied to a task, a customer, a company and an employee, with decimal
 * mileage and an int Situacao. Funcionario can carry the employee details alongside CodFunc.
 */
using System;

namespace Torrinia.DTO
{
    public class ReembolsoDTO
    {
        public int CodReembolso { get; set; }
        public int CodTarefa { get; set; }
        public int CodCliente { get; set; }
        public int CodEmpr { get; set; }
        public int CodFunc { get; set; }
        public decimal Kilometragem { get; set; }
        public int Situacao { get; set; }
        public DateTime DtHrCadReembolso { get; set; }
        public FuncionarioDTO Funcionario { get; set; }
    }
}
