/*
 * Handles a company's user records: each method packs user fields into '@'-named parameters and
 * passes them with the shared ConfiguracaoDTO to UsuarioDAO. Insertion first checks the company's
 * user limit through EmpresaBLL and RetornarUsuarios. When the limit is exceeded it writes a
 * message to configuracaoDTO.Erro instead of inserting. The ConfiguracaoDTO also supplies the user
 * code for listing and deletion, so callers set CodUsu and HasCodUsu on it rather than on the user
 * object.
 */
using System;
using System.Collections.Generic;
using Torrinia.DAO;
using Torrinia.DTO;
using Torrinia.DataBase.DTO;

namespace Torrinia.BLL
{
    public class UsuarioBLL
    {
         public void InserirUsuario(UsuarioDTO usuarioDTO, ConfiguracaoDTO configuracaoDTO)
        {

            EmpresaDTO empresaDTO = new EmpresaDTO();
            empresaDTO.CodEmpr = usuarioDTO.CodEmpr;

            EmpresaBLL empresaBLL = new EmpresaBLL();
            // The lookup is expected to return at least one company, since element 0 is read. The
            // first result replaces the local object, which is then used to fetch the limit.
            empresaDTO = empresaBLL.RetornarEmpresas(empresaDTO, configuracaoDTO)[0];

            // QtdUsers is the user limit quoted back in the error message below.
            int qtdUsersEmpr = empresaBLL.RetornarEmpresas(empresaDTO, configuracaoDTO)[0].QtdUsers;

            // The count comes from RetornarUsuarios, so when configuracaoDTO.HasCodUsu is set it
            // is also narrowed by configuracaoDTO.CodUsu.
            List<UsuarioDTO> listUsuariosExistentes = RetornarUsuarios(usuarioDTO, configuracaoDTO);

            // Blocks only when the count strictly exceeds the limit. With QtdUsers 5, five
            // existing users still let the insert through and six stop it. A company code of 0, or
            // an error already recorded in Erro, skips the check and goes straight to the insert.
            if (empresaDTO.CodEmpr != 0 && string.IsNullOrEmpty(configuracaoDTO.Erro) && listUsuariosExistentes.Count > qtdUsersEmpr)
            {
                configuracaoDTO.Erro = "A quantidade de usuário foi execedido. A quantidade de usuários contratada foi " + qtdUsersEmpr + ". Entre em contato com o administrador";
            }
            else
            {


                List<ParamDTO> listParamentros = new List<ParamDTO>();

                // Perfil must be set, since its CodPerfil is read. Coordinates are passed as raw
                // values here, unlike in AlterarDadosUsuario.
                listParamentros.Add(new ParamDTO { NomeParametro = "@CodPerfil", ValorParametro = usuarioDTO.Perfil.CodPerfil });
                listParamentros.Add(new ParamDTO { NomeParametro = "@LoginUsu", ValorParametro = usuarioDTO.LoginUsu });
                listParamentros.Add(new ParamDTO { NomeParametro = "@SenhaUsu", ValorParametro = usuarioDTO.SenhaUsu });
                listParamentros.Add(new ParamDTO { NomeParametro = "@DtInclusaoUsu", ValorParametro = usuarioDTO.DtInclusaoUsu });
                listParamentros.Add(new ParamDTO { NomeParametro = "@FlagAtivoUsu", ValorParametro = usuarioDTO.FlagAtivoUsu });
                listParamentros.Add(new ParamDTO { NomeParametro = "@CodEmpr", ValorParametro = usuarioDTO.CodEmpr });
                listParamentros.Add(new ParamDTO { NomeParametro = "@LogradouroPadraoIni", ValorParametro = usuarioDTO.LogradouroIni });
                listParamentros.Add(new ParamDTO { NomeParametro = "@LatitudeLogIni", ValorParametro = usuarioDTO.LatitudeLogIni });
                listParamentros.Add(new ParamDTO { NomeParametro = "@LongitudeLogIni", ValorParametro = usuarioDTO.LongitudeLogIni });
                listParamentros.Add(new ParamDTO { NomeParametro = "@LogradouroPadraoFim", ValorParametro = usuarioDTO.LogradouroFim });
                listParamentros.Add(new ParamDTO { NomeParametro = "@LatitudeLogFim", ValorParametro = usuarioDTO.LatitudeLogFim });
                listParamentros.Add(new ParamDTO { NomeParametro = "@LongitudeLogFim", ValorParametro = usuarioDTO.LongitudeLogFim });


                UsuarioDAO usuarioDAO = new UsuarioDAO();
                usuarioDAO.InserirUsuario(listParamentros, configuracaoDTO);

            }
        }

         public void ValidarLoginUsuario(UsuarioDTO usuarioDTO, ConfiguracaoDTO configuracaoDTO)
         {

             List<ParamDTO> listParamentros = new List<ParamDTO>();

             // Only login and password are sent. The method returns nothing, so whatever the DAO
             // reports reaches the caller only through configuracaoDTO or an exception.
             listParamentros.Add(new ParamDTO { NomeParametro = "@LoginUsu", ValorParametro = usuarioDTO.LoginUsu });
             listParamentros.Add(new ParamDTO { NomeParametro = "@SenhaUsu", ValorParametro = usuarioDTO.SenhaUsu });

             UsuarioDAO usuarioDAO = new UsuarioDAO();
             usuarioDAO.ValidarLoginUsuario(listParamentros, configuracaoDTO);
         }

        public List<UsuarioDTO> RetornarUsuarios(UsuarioDTO usuarioDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParamentros = new List<ParamDTO>();

            listParamentros.Add(new ParamDTO { NomeParametro = "@CodEmpr", ValorParametro = usuarioDTO.CodEmpr });

            // @CodUsu is added only when HasCodUsu is true. Otherwise the company code is the only
            // parameter sent.
            if (configuracaoDTO.HasCodUsu)
            {
                listParamentros.Add(new ParamDTO { NomeParametro = "@CodUsu", ValorParametro = configuracaoDTO.CodUsu });
            }

            UsuarioDAO usuarioDAO = new UsuarioDAO();
            return usuarioDAO.SelecionarTodosUsuarios(listParamentros, configuracaoDTO);
        }

        public void DeletarUsuario(List<ParamDTO> listParamentros, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParam = new List<ParamDTO>();

            // The user to delete is identified by configuracaoDTO.CodUsu.
            listParam.Add(new ParamDTO { NomeParametro = "@CodUsu", ValorParametro = configuracaoDTO.CodUsu });

            UsuarioDAO usuarioDAO = new UsuarioDAO();
            usuarioDAO.DeletarUsuario(listParam, configuracaoDTO);
        }

        public void AlterarDadosUsuario(UsuarioDTO usuarioDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParamentros = new List<ParamDTO>();

            // Password, active flag, inclusion date and company code are not part of this update's
            // parameters.
            listParamentros.Add(new ParamDTO { NomeParametro = "@CodPerfil", ValorParametro = usuarioDTO.Perfil.CodPerfil });
            listParamentros.Add(new ParamDTO { NomeParametro = "@LoginUsu", ValorParametro = usuarioDTO.LoginUsu });
            listParamentros.Add(new ParamDTO { NomeParametro = "@CodUsu", ValorParametro = usuarioDTO.CodUsu });
            listParamentros.Add(new ParamDTO { NomeParametro = "@LogradouroPadraoIni", ValorParametro = usuarioDTO.LogradouroIni });
            // Coordinates are sent as text with commas turned into dots. Under a culture that
            // writes -23,55, the value goes as -23.55.
            listParamentros.Add(new ParamDTO { NomeParametro = "@LatitudeLogIni", ValorParametro = usuarioDTO.LatitudeLogIni.ToString().Replace(",", ".") });
            listParamentros.Add(new ParamDTO { NomeParametro = "@LongitudeLogIni", ValorParametro = usuarioDTO.LongitudeLogIni.ToString().Replace(",", ".") });
            listParamentros.Add(new ParamDTO { NomeParametro = "@LogradouroPadraoFim", ValorParametro = usuarioDTO.LogradouroFim });
            listParamentros.Add(new ParamDTO { NomeParametro = "@LatitudeLogFim", ValorParametro = usuarioDTO.LatitudeLogFim.ToString().Replace(",", ".") });
            listParamentros.Add(new ParamDTO { NomeParametro = "@LongitudeLogFim", ValorParametro = usuarioDTO.LongitudeLogFim.ToString().Replace(",", ".") });
            
            UsuarioDAO usuarioDAO = new UsuarioDAO();
            usuarioDAO.AtualizarUsuario(listParamentros, configuracaoDTO);
        }

    }
}
