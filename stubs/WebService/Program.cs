// Working replacement of the photo lab's web service, which can't be had here. It listens on the
// loopback address and port given on its command line and answers the client's version check,
// login, password recovery, company resources and file downloads from its own data file
// (data.json) and folder of files (files/), checking what it is sent. Every answer is an
// OperationResult in JSON: status, objetoRetorno, exception.
using System;
using System.IO;
using System.Linq;
using System.Collections.Concurrent;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;

if (args.Length != 2)
{
    Console.Error.WriteLine("usage: WebService <loopback address> <port>");
    return 1;
}
string pastaBase = AppContext.BaseDirectory;
JsonNode dados = JsonNode.Parse(File.ReadAllText(Path.Combine(pastaBase, "data.json")));
string pastaArquivos = Path.GetFullPath(Path.Combine(pastaBase, "files")) + Path.DirectorySeparatorChar;
ConcurrentDictionary<string, JsonNode> sessoes = new ConcurrentDictionary<string, JsonNode>();

HttpListener servidor = new HttpListener();
servidor.Prefixes.Add($"http://{args[0]}:{args[1]}/");
servidor.Start();
Console.WriteLine($"Listening on http://{args[0]}:{args[1]}/");

while (true)
{
    HttpListenerContext contexto = servidor.GetContext();
    try
    {
        Atender(contexto);
    }
    catch (Exception e)
    {
        Console.Error.WriteLine(e);
        contexto.Response.StatusCode = 500;
    }
    contexto.Response.Close();
}

void Atender(HttpListenerContext contexto)
{
    HttpListenerRequest pedido = contexto.Request;
    string caminho = Uri.UnescapeDataString(pedido.Url.AbsolutePath).TrimStart('/');
    Console.WriteLine($"{pedido.HttpMethod} /{caminho}");
    string Cabecalho(string nome) => pedido.Headers[nome] == null ? null : Uri.UnescapeDataString(pedido.Headers[nome]);
    JsonNode empresa = dados["empresas"].AsArray().FirstOrDefault(e => e["idEmpresa"].ToString() == pedido.Headers["idEmpresa"]);
    JsonNode[] usuarios = dados["usuarios"].AsArray().Where(u => empresa != null && u["idEmpresa"].ToString() == empresa["idEmpresa"].ToString()).ToArray();

    if (caminho.StartsWith("files/"))
    {
        string arquivo = Path.GetFullPath(Path.Combine(pastaArquivos, caminho.Substring("files/".Length)));
        if (!arquivo.StartsWith(pastaArquivos) || !File.Exists(arquivo))
        {
            contexto.Response.StatusCode = 404;
            return;
        }
        byte[] conteudo = File.ReadAllBytes(arquivo);
        contexto.Response.ContentLength64 = conteudo.Length;
        contexto.Response.OutputStream.Write(conteudo, 0, conteudo.Length);
        return;
    }

    JsonNode resposta;
    switch (caminho)
    {
        case "Atualizacao/VerificarVersao":
            string versao = Cabecalho("versao");
            resposta = Cabecalho("cod") == dados["cod"].ToString() && !string.IsNullOrEmpty(versao) && versao.All(char.IsDigit)
                ? Resultado(dados["versao"].DeepClone()) : Falha("Versão ou código do aplicativo inválido.");
            break;
        case "Acesso/Login":
            JsonNode usuario = usuarios.FirstOrDefault(u => u["usuario"].ToString() == Cabecalho("usuario") && u["senha"].ToString() == Cabecalho("senha"));
            if (usuario == null)
            {
                resposta = Falha("Usuário ou senha inválidos.");
                break;
            }
            string token = Guid.NewGuid().ToString("N");
            sessoes[token] = usuario;
            resposta = Resultado(token);
            break;
        case "Acesso/Cliente":
            resposta = Cabecalho("token") != null && sessoes.TryGetValue(Cabecalho("token"), out JsonNode sessao)
                ? Resultado(sessao["cliente"].DeepClone()) : Falha("Sessão inválida.");
            break;
        case "Acesso/RecuperarSenha":
            string tipo = Cabecalho("email") != null ? "email" : "cpf";
            string valor = Cabecalho(tipo);
            resposta = valor != null && usuarios.Any(u => string.Equals(u[tipo].ToString(), valor, StringComparison.OrdinalIgnoreCase))
                ? Resultado("Uma nova senha foi enviada para o e-mail cadastrado.")
                : Falha(tipo == "email" ? "E-mail não cadastrado." : "CPF não cadastrado.");
            break;
        case "Recursos/Empresa":
            resposta = empresa != null ? Resultado(empresa.DeepClone()) : Falha("Empresa não encontrada.");
            break;
        case "Recursos/LocaisRevelacao":
            resposta = empresa != null
                ? Resultado(new JsonArray(dados["locaisRevelacao"].AsArray().Where(l => l["idEmpresa"].ToString() == empresa["idEmpresa"].ToString()).Select(l => l.DeepClone()).ToArray()))
                : Falha("Empresa não encontrada.");
            break;
        case "SERVICO/Arquivos":
        case "PLP/Arquivos":
            resposta = empresa != null ? Resultado(dados["arquivos"][caminho.Split('/')[0]].DeepClone()) : Falha("Empresa não encontrada.");
            break;
        default:
            contexto.Response.StatusCode = 404;
            return;
    }
    byte[] corpo = Encoding.UTF8.GetBytes(resposta.ToJsonString());
    contexto.Response.ContentType = "application/json; charset=utf-8";
    contexto.Response.ContentLength64 = corpo.Length;
    contexto.Response.OutputStream.Write(corpo, 0, corpo.Length);
}

static JsonNode Resultado(JsonNode objeto) => new JsonObject { ["status"] = true, ["objetoRetorno"] = objeto, ["exception"] = null };

static JsonNode Falha(string mensagem) => new JsonObject { ["status"] = false, ["exception"] = mensagem };
