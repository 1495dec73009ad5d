/*
 * Turns TarefaDTO values and filters into lists of named parameters and passes them, with the
 * ConfiguracaoDTO, to a new TarefaDAO for inserting, listing, deleting and updating tasks. Insert
 * and update send every field. The list and delete methods add a code only when it is nonzero and
 * record the filters they set in Has* flags on the configuration. Two more queries fetch tasks by
 * company and profile, or by company and a list of employee codes held on the configuration.
 */
using System;
using System.Collections.Generic;
using Torrinia.DAO;
using Torrinia.DataBase.DTO;
using Torrinia.DTO;
using Torrinia.Utilitarios;

namespace Torrinia.BLL
{
    public class TarefaBLL
    {
        /// <summary>
        /// Insere uma tarefa na base de dados.
        /// </summary>
        /// <param name="tarefaDTO"></param>
        public void InserirTarefa(TarefaDTO tarefaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            // Every field is sent whether or not it was filled, so defaults such as 0 or an unset
            // DateTime reach the DAO as they are.
            List<ParamDTO> listParams = new List<ParamDTO>();
            // Used only to convert the three date-time fields before they are added.
            UtilsBd utilitarios = new UtilsBd();

            listParams.Add(new ParamDTO() { NomeParametro = "@DescricaoTarefa", ValorParametro = tarefaDTO.DescricaoTarefa });
            listParams.Add(new ParamDTO() { NomeParametro = "@CodCli", ValorParametro = tarefaDTO.CodCli });
            listParams.Add(new ParamDTO() { NomeParametro = "@FlagFinalizadaTarefa", ValorParametro = tarefaDTO.FlagFinalizadaTarefa });
            listParams.Add(new ParamDTO() { NomeParametro = "@DtHrCadTarefa", ValorParametro = utilitarios.ConverterParaFormatoDataBanco(tarefaDTO.DtHrCadTarefa) });
            listParams.Add(new ParamDTO() { NomeParametro = "@DtHrCheckIn", ValorParametro = utilitarios.ConverterParaFormatoDataBanco(tarefaDTO.DtHrCheckIn) });
            listParams.Add(new ParamDTO() { NomeParametro = "@DtHrCheckOut", ValorParametro = utilitarios.ConverterParaFormatoDataBanco(tarefaDTO.DtHrCheckOut) });
            listParams.Add(new ParamDTO() { NomeParametro = "@DescricaoServico", ValorParametro = tarefaDTO.DescricaoServico });
            listParams.Add(new ParamDTO() { NomeParametro = "@CodFunc", ValorParametro = tarefaDTO.CodFunc });
            listParams.Add(new ParamDTO() { NomeParametro = "@Observacoes", ValorParametro = tarefaDTO.Observacoes });
            // The insert sends the company code, while AtualizarTarefa sends CodTarefa in its
            // place.
            listParams.Add(new ParamDTO() { NomeParametro = "@CodEmpr", ValorParametro = tarefaDTO.CodEmpr });

            new TarefaDAO().InserirTarefa(listParams, configuracaoDTO);
        }
        /// <summary>
        /// Retorna todas as tarefas cadastradas
        /// </summary>
        /// <param name="tarefaDTO"></param>
        /// <param name="configuracaoDTO"></param>
        /// <returns></returns>
        public List<TarefaDTO> RetornarTodasTarefas(TarefaDTO tarefaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParams = new List<ParamDTO>();

            //Validação de parametros
            if (tarefaDTO.CodEmpr != 0)
            {
                // This flag is only set to true, while the flags below are also reset to false
                // when their code is 0.
                configuracaoDTO.HasCodEmpr = true;
                listParams.Add(new ParamDTO() { NomeParametro = "@CodEmpr", ValorParametro = tarefaDTO.CodEmpr });
            }
            if (tarefaDTO.CodTarefa != 0)
            {
                configuracaoDTO.HasCodTarefa = true;
                listParams.Add(new ParamDTO() { NomeParametro = "@CodTarefa", ValorParametro = tarefaDTO.CodTarefa });

            }
            else
            {
                // Resetting clears any value left from an earlier call that used the same
                // configuration object.
                configuracaoDTO.HasCodTarefa = false;
            }
            if (tarefaDTO.CodFunc != 0)
            {
                configuracaoDTO.HasCodFunc = true;
                listParams.Add(new ParamDTO() { NomeParametro = "@CodFunc", ValorParametro = tarefaDTO.CodFunc });
            }
            else {
                configuracaoDTO.HasCodFunc = false;
            }
            // DateTime.MinValue, the value of an unset DateTime, means no date filter.
            if (tarefaDTO.DtHrCadTarefa != DateTime.MinValue) {
                // The single registration date becomes a one-day range with its time of day
                // dropped: a value at 14:35 yields 00:00:00 and 23:59:59 of that same day.
                listParams.Add(new ParamDTO() { NomeParametro = "@DataInicial", ValorParametro = tarefaDTO.DtHrCadTarefa.ToString("yyyy-MM-dd") + " 00:00:00" });
                listParams.Add(new ParamDTO() { NomeParametro = "@DataFinal", ValorParametro = tarefaDTO.DtHrCadTarefa.ToString("yyyy-MM-dd") + " 23:59:59" });
                configuracaoDTO.HasDtHrCadTarefa = true;
            }
            else
            {
                configuracaoDTO.HasDtHrCadTarefa = false;
            }

            // The DAO receives both the parameters and the flags that mark which of them are
            // present.
            return new TarefaDAO().SelecionarTodasTarefas(listParams, configuracaoDTO);
        }
        /// <summary>
        /// Método responsavel por deletar uma tarefa na base de dados.
        /// </summary>
        /// <param name="tarefaDTO"></param>
        /// <param name="configuracaoDTO"></param>
        public void DeletarTarefa(TarefaDTO tarefaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            // Zero codes are left out. With both codes 0, the DAO gets an empty list.
            List<ParamDTO> listParams = new List<ParamDTO>();
            
            if (tarefaDTO.CodEmpr != 0)
            {
                configuracaoDTO.HasCodEmpr = true;
                listParams.Add(new ParamDTO() { NomeParametro = "@CodEmpr", ValorParametro = tarefaDTO.CodEmpr });
            }
            if (tarefaDTO.CodTarefa != 0)
            {
                // A nonzero task code sets its flag, but a zero one does not reset it, as with the
                // company code.
                configuracaoDTO.HasCodTarefa = true;
                listParams.Add(new ParamDTO() { NomeParametro = "@CodTarefa", ValorParametro = tarefaDTO.CodTarefa });
            }
            new TarefaDAO().DeletarTarefa(listParams, configuracaoDTO);
        }


        /// <summary>
        /// Método responsável em Atualizar uma tarefa.
        /// </summary>
        /// <param name="tarefaDTO"></param>
        /// <param name="configuracaoDTO"></param>
        public void AtualizarTarefa(TarefaDTO tarefaDTO, ConfiguracaoDTO configuracaoDTO) {
            // Sends the same editable fields as InserirTarefa plus CodTarefa, with no CodEmpr and
            // no Has* flags.
            List<ParamDTO> listParams = new List<ParamDTO>();
            UtilsBd utilitarios = new UtilsBd();

            listParams.Add(new ParamDTO() { NomeParametro = "@DescricaoTarefa", ValorParametro = tarefaDTO.DescricaoTarefa });
            listParams.Add(new ParamDTO() { NomeParametro = "@CodCli", ValorParametro = tarefaDTO.CodCli });
            listParams.Add(new ParamDTO() { NomeParametro = "@FlagFinalizadaTarefa", ValorParametro = tarefaDTO.FlagFinalizadaTarefa });
            listParams.Add(new ParamDTO() { NomeParametro = "@DtHrCadTarefa", ValorParametro = utilitarios.ConverterParaFormatoDataBanco(tarefaDTO.DtHrCadTarefa) });
            listParams.Add(new ParamDTO() { NomeParametro = "@DtHrCheckIn", ValorParametro = utilitarios.ConverterParaFormatoDataBanco(tarefaDTO.DtHrCheckIn) });
            listParams.Add(new ParamDTO() { NomeParametro = "@DtHrCheckOut", ValorParametro = utilitarios.ConverterParaFormatoDataBanco(tarefaDTO.DtHrCheckOut) });
            listParams.Add(new ParamDTO() { NomeParametro = "@DescricaoServico", ValorParametro = tarefaDTO.DescricaoServico});
            listParams.Add(new ParamDTO() { NomeParametro = "@CodFunc", ValorParametro = tarefaDTO.CodFunc });
            listParams.Add(new ParamDTO() { NomeParametro = "@Observacoes", ValorParametro = tarefaDTO.Observacoes });
            listParams.Add(new ParamDTO() { NomeParametro = "@CodTarefa", ValorParametro = tarefaDTO.CodTarefa });

            new TarefaDAO().AtualizarTarefa(listParams, configuracaoDTO);
        }
        /// <summary>
        /// Método responsável por pegar uma lista de tarefas pelo Código da Empresa e código do Perfil.
        /// </summary>
        /// <param name="funcionarioDTO"></param>
        /// <param name="configuracaoDTO"></param>
        /// <returns></returns>
        public List<TarefaDTO> RetornarTarefasPorCodigoPerfil(FuncionarioDTO funcionarioDTO, ConfiguracaoDTO configuracaoDTO)
        {
            // Both parameters are sent even when 0, and funcionarioDTO.Usuario and its Perfil must
            // be non-null.
            List<ParamDTO> listParams = new List<ParamDTO>();

            listParams.Add(new ParamDTO() { NomeParametro = "@CodEmpr", ValorParametro = funcionarioDTO.CodEmpr});
            listParams.Add(new ParamDTO() { NomeParametro = "@CodPerfil", ValorParametro = funcionarioDTO.Usuario.Perfil.CodPerfil});

            return new TarefaDAO().RetornarTarefasPorPerfil(listParams, configuracaoDTO);
        }

        /// <summary>
        /// Método responsável por retornar uma lista de tarefas por um determinado gestor.
        /// </summary>
        /// <param name="codEmpr"></param>
        /// <param name="configuracaoDTO"></param>
        /// <returns></returns>
        public List<TarefaDTO> RetornarTarefasFuncionarioPorGestor(int codEmpr, ConfiguracaoDTO configuracaoDTO) {
            // Sends the company code, then one numbered parameter per employee code on the
            // configuration. ListCodFunc [5, 9] gives @CodFunc0 = 5 and @CodFunc1 = 9, and an
            // empty list sends only @CodEmpr. ListCodFunc must be non-null.
            List<ParamDTO> listParams = new List<ParamDTO>();

            listParams.Add(new ParamDTO() { NomeParametro = "@CodEmpr", ValorParametro = codEmpr });

            for (int i = 0; i < configuracaoDTO.ListCodFunc.Count; i++)
            {
                listParams.Add(new ParamDTO() { NomeParametro = "@CodFunc" + i, ValorParametro = configuracaoDTO.ListCodFunc[i] });
            }

            return new TarefaDAO().ListarTarefasPorGestor(listParams, configuracaoDTO);
        }

    }
}
