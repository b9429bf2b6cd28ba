namespace AlertDialogs
{
    /// <summary>
    /// Result of an alert: the button that closed it. Sim comes first, so a result of 0 is "Sim".
    /// </summary>
    public enum LevelKind
    {
        AlertaResultado_Sim,
        AlertaResultado_Nao,
        AlertaResultado_Continuar,
        AlertaResultado_Cancelar,
        AlertaResultado_Fechar,
        AlertaResultado_Ok
    }

    /// <summary>
    /// Icon of an alert.
    /// </summary>
    public enum ItemKind
    {
        Informacao,
        Mensagem,
        Pergunta,
        Erro,
        Aviso,
        Aguarde,
        SemIcone
    }

    /// <summary>
    /// Buttons of an alert; Nenhum leaves it to be closed from code.
    /// </summary>
    public enum StatusKind
    {
        Nenhum,
        Cancelar,
        Continuar,
        ContinuarCancelar,
        Fechar,
        Ok,
        SimNao
    }

    /// <summary>
    /// Module of the application, and the area of the web service that a request goes to.
    /// </summary>
    public enum GradeKind
    {
        RIJNDAEL,
        SERVICO,
        PLP,
        Atualizacao,
        Acesso,
        Recursos
    }

    /// <summary>
    /// Operation asked of the web service.
    /// </summary>
    public enum FlagKind
    {
        VerificarVersao,
        Login,
        Cliente,
        RecuperarSenha,
        Empresa,
        LocaisRevelacao,
        Arquivos
    }
}
