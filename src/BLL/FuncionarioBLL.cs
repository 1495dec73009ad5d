/*
 * Turns employee DTOs into lists of named ParamDTO entries and passes each list, with the shared
 * ConfiguracaoDTO, to a new FuncionarioDAO for insert, query, delete or update. The query method
 * also writes Has* flags onto ConfiguracaoDTO, so that object carries both connection settings and
 * a record of which filters were sent. Zero codes mean "no filter" there, and parameter names are
 * fixed strings that the DAO receives unchanged. The caller owns ConfiguracaoDTO, and flags set
 * here stay on it after the call returns.
 */
using System.Collections.Generic;
using Torrinia.DataBase.DTO;
using Torrinia.DAO;
using Torrinia.DTO;

namespace Torrinia.BLL
{
    public class FuncionarioBLL
    {
        /// <summary>
        /// Only DeletarFuncionario assigns this field; the other methods declare a local of the
        /// same name, which hides it.
        /// </summary>
        private FuncionarioDAO funcionarioDAO;

        public void InserirFuncionario(FuncionarioDTO funcionarioDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> paramDTO = new List<ParamDTO>();
            paramDTO.Add(new ParamDTO { NomeParametro = "@NomeFunc", ValorParametro = funcionarioDTO.NomeFunc });
            paramDTO.Add(new ParamDTO { NomeParametro = "@Tel1Func", ValorParametro = funcionarioDTO.Tel1Func });
            paramDTO.Add(new ParamDTO { NomeParametro = "@CpfFunc", ValorParametro = funcionarioDTO.CpfFunc });
            paramDTO.Add(new ParamDTO { NomeParametro = "@CodCargo", ValorParametro = funcionarioDTO.Cargo.CodCargo });
            paramDTO.Add(new ParamDTO { NomeParametro = "@CodGestorFunc", ValorParametro = funcionarioDTO.CodGestorFunc});
            paramDTO.Add(new ParamDTO { NomeParametro = "@FlagAtivoFunc", ValorParametro = funcionarioDTO.FlagAtivoFunc });
            paramDTO.Add(new ParamDTO { NomeParametro = "@CodUsu", ValorParametro = funcionarioDTO.Usuario.CodUsu });
            paramDTO.Add(new ParamDTO { NomeParametro = "@DtHrCadFunc", ValorParametro = funcionarioDTO.DtHrCadFunc });
            paramDTO.Add(new ParamDTO { NomeParametro = "@CodEmpr", ValorParametro = funcionarioDTO.CodEmpr });

            FuncionarioDAO funcionarioDAO = new FuncionarioDAO();
            funcionarioDAO.InserirFuncionario(paramDTO, configuracaoDTO);
        }

        /// <summary>
        /// Adds a parameter only for each filter that is set, and records on configuracaoDTO which
        /// ones were added, so the parameter list and the flags describe the same filters.
        /// </summary>
        public List<FuncionarioDTO> RetornarTodosFuncionarios(FuncionarioDTO funcionarioDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> paramDTO = new List<ParamDTO>();

            // A zero code means no filter. For example, CodEmpr = 0 adds no @CodEmpr and sets
            // HasCodEmpr to false, while CodEmpr = 5 adds @CodEmpr = 5 and sets it to true.
            if (funcionarioDTO.CodEmpr != 0)
            {
                paramDTO.Add(new ParamDTO { NomeParametro = "@CodEmpr", ValorParametro = funcionarioDTO.CodEmpr });
                configuracaoDTO.HasCodEmpr = true;
            }
            else
            {
                configuracaoDTO.HasCodEmpr = false;
            }

            if (funcionarioDTO.CodFunc != 0)
            {
                configuracaoDTO.HasCodFunc = true;
                paramDTO.Add(new ParamDTO { NomeParametro = "@CodFunc", ValorParametro = funcionarioDTO.CodFunc });
            }
            else
            {
                configuracaoDTO.HasCodFunc = false;
            }


            // When Usuario is null, neither HasCodUsu nor HasCodPerfil is assigned, so both keep
            // whatever value configuracaoDTO already held. The same holds for HasCodPerfil when
            // Perfil is null.
            if (funcionarioDTO.Usuario != null)
            {
                if (funcionarioDTO.Usuario.CodUsu != 0)
                {
                    configuracaoDTO.HasCodUsu = true;
                    paramDTO.Add(new ParamDTO { NomeParametro = "@CodUsu", ValorParametro = funcionarioDTO.Usuario.CodUsu });
                }
                else
                {
                    configuracaoDTO.HasCodUsu = false;
                }

                if (funcionarioDTO.Usuario.Perfil != null)
                {
                    // Profile code 1 is the one value excluded: it adds no parameter and clears
                    // HasCodPerfil. Any other value, including 0, is sent as @CodPerfil.
                    if (funcionarioDTO.Usuario.Perfil.CodPerfil != 1)
                    {
                        paramDTO.Add(new ParamDTO { NomeParametro = "@CodPerfil", ValorParametro = funcionarioDTO.Usuario.Perfil.CodPerfil });
                        configuracaoDTO.HasCodPerfil = true;
                    }
                    else
                    {
                        configuracaoDTO.HasCodPerfil = false;
                    }
                }

            }

            // This filter has no else branch, so a zero CodGestorFunc leaves HasCodGestor
            // unchanged rather than false. The parameter is named @CodGestor, not the
            // @CodGestorFunc used by insert and update.
            if (funcionarioDTO.CodGestorFunc != 0)
            {
                paramDTO.Add(new ParamDTO { NomeParametro = "@CodGestor", ValorParametro = funcionarioDTO.CodGestorFunc });
                configuracaoDTO.HasCodGestor = true;
            }

            FuncionarioDAO funcionarioDAO = new FuncionarioDAO();
            return funcionarioDAO.SelecionarTodosFuncionarios(paramDTO, configuracaoDTO);
        }

        /// <summary>
        /// The key comes from configuracaoDTO.CodFunc, and funcionarioDTO is not read, so the
        /// caller must set the code on the configuration object.
        /// </summary>
        public void DeletarFuncionario(FuncionarioDTO funcionarioDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> paramDTO = new List<ParamDTO>();
            paramDTO.Add(new ParamDTO { NomeParametro = "@CodFunc", ValorParametro = configuracaoDTO.CodFunc });
            funcionarioDAO = new FuncionarioDAO();
            funcionarioDAO.DeletarFuncioanario(paramDTO, configuracaoDTO);
        }

        public void AlterarFuncionario(FuncionarioDTO funcionarioDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> paramDTO = new List<ParamDTO>();
            paramDTO.Add(new ParamDTO { NomeParametro = "@NomeFunc", ValorParametro = funcionarioDTO.NomeFunc });
            paramDTO.Add(new ParamDTO { NomeParametro = "@Tel1Func", ValorParametro = funcionarioDTO.Tel1Func });
            paramDTO.Add(new ParamDTO { NomeParametro = "@CpfFunc", ValorParametro = funcionarioDTO.CpfFunc });
            paramDTO.Add(new ParamDTO { NomeParametro = "@CodCargo", ValorParametro = funcionarioDTO.Cargo.CodCargo });
            paramDTO.Add(new ParamDTO { NomeParametro = "@CodGestorFunc", ValorParametro = funcionarioDTO.CodGestorFunc });
            paramDTO.Add(new ParamDTO { NomeParametro = "@FlagAtivoFunc", ValorParametro = funcionarioDTO.FlagAtivoFunc });
            paramDTO.Add(new ParamDTO { NomeParametro = "@CodFunc", ValorParametro = funcionarioDTO.CodFunc });

            FuncionarioDAO funcionarioDAO = new FuncionarioDAO();
            funcionarioDAO.AtualizarFuncionario(paramDTO, configuracaoDTO);

        }


    }
}
