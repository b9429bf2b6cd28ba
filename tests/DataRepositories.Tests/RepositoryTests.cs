/*
 * Tests the repositories against a new database file for each test: insert, read, update, delete
 * and range queries, plus owner and group queries. The connection string is static, so it is set
 * in the constructor before any repository is used.
 */
using System;
using System.IO;
using System.Linq;
using Data.Repositories;
using RepositorioBase;
using Xunit;

namespace DataRepositories.Tests
{
    /// <summary>
    /// xUnit creates a new instance for each test. Each test therefore gets its own file, which
    /// Dispose removes.
    /// </summary>
    public class RepositoryTests : IDisposable
    {
        private readonly string arquivo = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

        public RepositoryTests()
        {
            // With pooling off, no connection stays open after use, so Dispose can delete the
            // file.
            Conexao.ConnectionString = "Data Source=" + arquivo + ";Pooling=False";
        }

        public void Dispose()
        {
            File.Delete(arquivo);
        }

        [Fact]
        public void StoresReadsAndDeletesInInsertionOrder()
        {
            FirstRepository repositorio = new FirstRepository();
            repositorio.Insert(new ServerConfig { idServidor = 5, ipServidor = "127.0.0.1", senha = "x" });
            repositorio.Insert(new ServerConfig { idServidor = 2, urlWebService = "http://127.0.0.1:1/" });

            ServerConfig lido = repositorio.GetById(5);
            Assert.Equal("127.0.0.1", lido.ipServidor);
            Assert.Equal("x", lido.senha);
            // A field that was never set reads back as null.
            Assert.Null(lido.usuario);
            // GetAll returns records in insertion order, 5 before 2, not in key order.
            Assert.Equal(new long[] { 5, 2 }, repositorio.GetAll().Select(s => s.idServidor));

            repositorio.DeleteById(5);
            Assert.Null(repositorio.GetById(5));
            Assert.Single(repositorio.GetAll());
            repositorio.DeleteAll();
            Assert.Empty(repositorio.GetAll());
        }

        [Fact]
        public void KeyZeroGetsTheNextFreeKeyAndAGivenKeyIsKept()
        {
            // Inserting with key 0 assigns a key and writes it back into the object.
            SecondRepository repositorio = new SecondRepository();
            b primeiro = new b();
            Assert.Equal(1, repositorio.Insert(primeiro));
            Assert.Equal(1, primeiro.id);
            // After 1 and 10, the next assigned key is 11, one past the highest key, not the
            // unused 2.
            Assert.Equal(10, repositorio.Insert(new b { id = 10 }));
            b seguinte = new b();
            Assert.Equal(11, repositorio.Insert(seguinte));
            Assert.Equal(11, seguinte.id);
        }

        [Fact]
        public void GetBetweenIncludesBothBounds()
        {
            ThirdRepository pagamentos = new ThirdRepository();
            for (long id = 1; id <= 5; id++)
                pagamentos.Insert(new Payment { idPagamento = id, valor = id * 1.5, isValorMinimo = id % 2 == 0 });
            // Both bounds are inclusive: 2 to 4 gives 2, 3 and 4. Record 4 has valor 4 × 1.5 = 6.0
            // and an even id, so it is flagged.
            Assert.Equal(new long[] { 2, 3, 4 }, pagamentos.GetBetween(2, 4).Select(p => p.idPagamento));
            Assert.True(pagamentos.GetById(4).isValorMinimo);
            Assert.Equal(6.0, pagamentos.GetById(4).valor);

            ConnectedRepository06 precos = new ConnectedRepository06();
            precos.Insert(new PriceEntry { idPapel = 3, idTamanho = 10, idEmpresaLocalRevelacao = 1, idFotoTabelaPreco = 5, valor = 1.5f });
            precos.Insert(new PriceEntry { idPapel = 3, idTamanho = 11, idEmpresaLocalRevelacao = 1, idFotoTabelaPreco = 5, valor = 2.5f });
            precos.Insert(new PriceEntry { idPapel = 9 });
            // The range applies to idPapel. A range of 3 to 3 finds both idPapel 3 rows, sorted 10
            // then 11, and leaves out idPapel 9.
            Assert.Equal(new[] { (10L, 1.5f), (11L, 2.5f) }, precos.GetBetween(3, 3).Select(p => (p.idTamanho, p.valor)));
            // The range 10 to 20 finds nothing, although idTamanho 10 and 11 fall inside it. This
            // shows the range is not taken over idTamanho.
            Assert.Empty(precos.GetBetween(10, 20));
        }

        [Fact]
        public void OwnerQueriesMoveAndDeleteOnlyThatOwnersRecords()
        {
            ConnectedRepository01 erros = new ConnectedRepository01();
            DateTime quando = new DateTime(2026, 12, 13, 10, 30, 0);
            erros.Insert(new ErrorReport { idCliente = 1, mensagem = "a", data = quando });
            erros.Insert(new ErrorReport { idCliente = 2, mensagem = "b" });
            erros.Insert(new ErrorReport { idCliente = 1, mensagem = "c" });

            Assert.Equal(new[] { "a", "c" }, erros.GetByOwner(1).Select(e => e.mensagem));
            // The date and time read back exactly, down to the second.
            Assert.Equal(quando, erros.GetByOwner(1)[0].data);

            // Move hands every record of owner 1 over to owner 3.
            erros.Move(1, 3);
            Assert.Empty(erros.GetByOwner(1));
            Assert.Equal(2, erros.GetByOwner(3).Count);

            // DeleteAll with an owner removes only that owner's records, so the report for owner 2
            // remains.
            erros.DeleteAll(3);
            Assert.Equal("b", erros.GetAll().Single().mensagem);
        }

        [Fact]
        public void GroupQueriesMoveWithinStatusAndDeleteByGroup()
        {
            ConnectedRepository07 pedidos = new ConnectedRepository07();
            pedidos.Insert(new Order { idCliente = 1, status = 0, valorTotal = 52.5 });
            pedidos.Insert(new Order { idCliente = 1, status = 2 });
            pedidos.Insert(new Order { idCliente = 2, status = 0 });

            // Only client 1's orders with status 0 change to 5. Client 1's status 2 order and
            // client 2's status 0 order stay as they are.
            pedidos.MoveWithin(1, 0, 5);
            Assert.Equal(new[] { 5, 2 }, pedidos.GetByGroup(1).Select(p => p.status));
            // The other fields survive the move.
            Assert.Equal(52.5, pedidos.GetByGroup(1)[0].valorTotal);
            Assert.Equal(0, pedidos.GetByGroup(2).Single().status);

            pedidos.DeleteByGroup(1);
            Assert.Empty(pedidos.GetByGroup(1));
            Assert.Single(pedidos.GetAll());
        }

        [Fact]
        public void UpdateRewritesTheRecordWithThatKey()
        {
            ConnectedRepository08 versoes = new ConnectedRepository08();
            versoes.Insert(new TableVersion { idTabela = 1, versao = 1 });
            versoes.Insert(new TableVersion { idTabela = 2, versao = 1 });

            // Update replaces the record with key 2 and leaves the one with key 1 unchanged.
            versoes.Update(new TableVersion { idTabela = 2, versao = 9 });
            Assert.Equal(1, versoes.GetById(1).versao);
            Assert.Equal(9, versoes.GetById(2).versao);
        }
    }
}
