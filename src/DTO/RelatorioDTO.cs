/*
 * Holds the input for a report: a date range, a company code, and employee, customer and task
 * objects.
 */
using System;

namespace Torrinia.DTO
{
    public class RelatorioDTO
    {
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
        public int CodEmpr { get; set; }
        public FuncionarioDTO Funcionario { get; set; }
        public ClienteDTO Cliente { get; set; }
        public TarefaDTO Tarefa { get; set; }
    }
}
