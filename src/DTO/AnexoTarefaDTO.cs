namespace DTO
{
    /// <summary>
    /// Cada propriedade pública vira um parâmetro "@" + nome no Inserir e no Editar do AnexoTarefaBLL.
    /// </summary>
    public class AnexoTarefaDTO
    {
        public int CodAnexo { get; set; }
        public int CodTarefa { get; set; }
        public int CodReembolso { get; set; }
        public byte[] DocBin { get; set; }
    }
}
