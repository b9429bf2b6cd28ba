/*
 * Holds fixed strings: the splash status texts, a confirmation title, error messages for the
 * version check and the update download, header names and values for requests, and the paths and
 * quoting used around the updater and its zip.
 */
namespace AlertDialogs
{
    /// <summary>
    /// Named strings of the splash (X.xaml.cs) and the title bar (G.xaml.cs).
    /// </summary>
    public static class Textos
    {
        public const string TextLoading = "Carregando...";
        public const string TextDones = "Concluído.";
        public const string TituloConfirmacao = "Confirmação";
        public const string VerificarVersao = "Erro ao verificar a versão do aplicativo.";
        public const string BaixarAtualizacao = "Erro ao baixar a atualização ";
        public const string HeaderCOD = "cod";
        public const string HeaderCOD_V = "desktop";
        public const string HeaderVersion = "versao";
        public const string PontoVersao = ".";
        /// <summary>
        /// It begins with a backslash, so it fits being joined directly to a folder path that has
        /// no trailing separator; PastaAtualizacao does the same and also ends with one.
        /// </summary>
        public const string Updater = "\\Atualizador.exe";
        public const string PastaAtualizacao = "\\Atualizacao\\";
        public const string ArquivoUpdate = "files/Atualizacao/Atualizacao.zip";
        public const string ArquivoDestino = "Atualizacao.zip";
        /// <summary>
        /// With SeparadorArgumentos these quote arguments: Aspas + a + SeparadorArgumentos + b +
        /// Aspas gives "a" "b".
        /// </summary>
        public const string Aspas = "\"";
        public const string SeparadorArgumentos = "\" \"";
    }
}
