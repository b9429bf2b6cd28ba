/*
 * Integration tests that drive the client's login, password recovery, resource loading, version
 * check and file download against the stub service. Every expected value comes from the stub's
 * data file and files folder. The tests rely on the shared fixture having set the host and the
 * company id before they run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using AlertDialogs;
using Data.Repositories;
using Xunit;

namespace AlertDialogs.Tests
{
    [Collection("WebService")]
    public class WebServiceTests
    {
        private readonly WebServiceFixture servico;

        /// <summary>
        /// xUnit passes in the single fixture instance that the whole collection shares.
        /// </summary>
        public WebServiceTests(WebServiceFixture servico)
        {
            this.servico = servico;
        }

        [Fact]
        public void LoginWithTheRightPasswordSetsTheClientAndToken()
        {
            // Clears any client left over from another test, so UsuarioNaoLogado reflects this
            // test only.
            AppState.cliente = null;
            Resultado<Client> errado = new Resultado<Client>("ana", "errada");
            Assert.False(errado.Acesso);
            // Retorno carries the service's exception text when the login fails.
            Assert.Equal("Usuário ou senha inválidos.", errado.Retorno);
            Assert.True(AppState.UsuarioNaoLogado());

            // Login itself returns only a token. A filled cliente therefore means the client made
            // a second call with that token, and the service answered it from the session.
            Resultado<Client> certo = new Resultado<Client>("ana", "segredo");
            Assert.True(certo.Acesso);
            Assert.False(AppState.UsuarioNaoLogado());
            Assert.Equal(7, AppState.cliente.idCliente);
            Assert.Equal("01001-000", AppState.cliente.cep);
            Assert.Equal(5.5, AppState.cliente.desconto);
            Assert.False(string.IsNullOrEmpty(AppState.token));
        }

        [Fact]
        public void PasswordRecoveryByEmailOrCpfAndAnUnknownOne()
        {
            // The second argument names the field to look up. The service tries email when an
            // email header is present and cpf otherwise, and compares without regard to case.
            Assert.True(new Resultado<string>("ana@example.com", "email").Acesso);
            Assert.True(new Resultado<string>("12345678909", "cpf").Acesso);

            Resultado<string> desconhecido = new Resultado<string>("ninguem@example.com", "email");
            Assert.False(desconhecido.Acesso);
            Assert.Equal("E-mail não cadastrado.", desconhecido.Retorno);
            // An unknown CPF gets its own message, separate from the one for an unknown e-mail.
            Assert.Equal("CPF não cadastrado.", new Resultado<string>("000", "cpf").Retorno);
        }

        [Fact]
        public void CarregarRecursosFillsTheCompanyLocationsAndFileLists()
        {
            List<string> mensagens = new List<string>();
            List<double> progresso = new List<double>();
            AppState.MessageHandler aoInformar = m => mensagens.Add(m);
            AppState.ProgressHandler aoProgredir = p => progresso.Add(p);
            // The handlers are attached to static events, so the finally block removes them again.
            // Otherwise later tests would keep adding to these lists.
            AppState.MessageRaised += aoInformar;
            AppState.ProgressChanged += aoProgredir;
            try
            {
                AppState.CarregarRecursos();
            }
            finally
            {
                AppState.MessageRaised -= aoInformar;
                AppState.ProgressChanged -= aoProgredir;
            }

            Assert.Equal("Foto Exemplo", AppState.empresa.nome);
            Assert.True(AppState.empresa.isOnline);
            Assert.False(AppState.empresa.isFotoEncadernacao);
            // The service keeps only the company's locations and returns them in the order of the
            // data file, which gives 10 and then 11.
            Assert.Equal(new long[] { 10, 11 }, AppState.locaisRevelacao.Select(l => l.idEmpresaLocalRevelacao));
            Assert.Equal("02002-000", AppState.locaisRevelacao[1].PostalCode);
            Assert.False(AppState.locaisRevelacao[1].isProfissional);
            Assert.Equal("molduras", AppState.lArquivosProfissional[1].diretorio);
            // The first file entry has no directory, and it reads back as null.
            Assert.Null(AppState.lArquivosProfissional[0].diretorio);
            Assert.Equal("capa_idEmpresa.txt", AppState.lArquivosFotolivro.Single().nome);
            // The logo must have been downloaded to the path the client stored.
            Assert.True(File.Exists(AppState.caminhoLogo));
            Assert.Equal(5, mensagens.Count);
            // Progress rises in steps of 20 up to 80 and ends at 90, with one message for each
            // step. The test pins both the count and the values.
            Assert.Equal(new double[] { 20, 40, 60, 80, 90 }, progresso);
        }

        [Fact]
        public void VersionCheckGivesTheLatestVersionAndRefusesAnotherProgram()
        {
            // The service accepts only when COD equals the code in its data file and the version
            // is all digits. It then returns its own stored version, which the data file sets to
            // 1000.
            Dictionary<string, string> cabecalhos = new Dictionary<string, string> { { Textos.HeaderCOD, Textos.HeaderCOD_V }, { Textos.HeaderVersion, "1000" } };
            OperationResult<int> versao = JsonHelper<OperationResult<int>>.Deserialize(CertificateValidation.Requisitar(FlagKind.VerificarVersao, GradeKind.Atualizacao, cabecalhos, 0));
            Assert.True(versao.status);
            Assert.Equal(1000, versao.objetoRetorno);

            // With any other COD the status is false and the exception carries a message.
            cabecalhos[Textos.HeaderCOD] = "outro";
            OperationResult<int> recusada = JsonHelper<OperationResult<int>>.Deserialize(CertificateValidation.Requisitar(FlagKind.VerificarVersao, GradeKind.Atualizacao, cabecalhos, 0));
            Assert.False(recusada.status);
            Assert.NotEmpty(recusada.exception);
        }

        [Fact]
        public void BaixarSavesTheFileAndReportsAMissingOne()
        {
            // A new folder for each run keeps the files from clashing with other runs.
            string pasta = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            FileDownloader downloader = new FileDownloader();
            List<int> porcentagens = new List<int>();
            List<string> concluidos = new List<string>();
            List<Exception> falhas = new List<Exception>();
            downloader.DownloadProgress += (arquivo, porcentagem, velocidade, tamanho) => porcentagens.Add(porcentagem);
            downloader.DownloadCompleted += arquivo => concluidos.Add(arquivo);
            downloader.DownloadFailed += (arquivo, erro) => falhas.Add(erro);

            // The service unescapes the URL path, so the spaces in the remote name reach the file
            // lookup. The file is saved under the local name given as the last argument.
            downloader.Baixar("files/SERVICO/molduras/moldura 600 x 600.JPG", pasta, "moldura 600x600.jpg");
            Assert.Equal("moldura placeholder\n", File.ReadAllText(Path.Combine(pasta, "moldura 600x600.jpg")));
            Assert.Equal(100, porcentagens.Last());
            Assert.Equal(new[] { "moldura 600x600.jpg" }, concluidos);

            // A missing file makes the service answer 404. Baixar throws that WebException and
            // also raises DownloadFailed with the very same instance.
            WebException erro = Assert.Throws<WebException>(() => downloader.Baixar("files/SERVICO/nada.txt", pasta, "nada.txt"));
            Assert.Same(erro, falhas.Single());
            // No partial file is left behind after a failed download.
            Assert.False(File.Exists(Path.Combine(pasta, "nada.txt")));
            Assert.False(RetryableException.FromWebException("x", erro).PodeTentarNovamente);
            // The folder is deleted only when every assert above has passed.
            Directory.Delete(pasta, true);
        }
    }
}
