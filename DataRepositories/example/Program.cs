/*
 * Points the repositories at the SQLite file given as the only argument, inserts two companies and
 * one order, and prints what those tables then hold, returning 1 on wrong usage and 0 otherwise.
 */
using System;
using Data.Repositories;
using RepositorioBase;

// Stores a few records into the database file named on the command line and prints them back.
if (args.Length != 1)
{
    Console.Error.WriteLine("usage: Example <database file>");
    return 1;
}
// Set before any repository call, because every connection reads ConnectionString when it opens.
Conexao.ConnectionString = "Data Source=" + args[0];

ConnectedRepository04 locais = new ConnectedRepository04();
locais.Insert(new Company { descricao = "Loja Centro", PostalCode = "01001-000", isProfissional = true });
locais.Insert(new Company { descricao = "Loja Norte", PostalCode = "02002-000", isFotoLivro = true });
foreach (Company local in locais.GetAll())
    Console.WriteLine($"Company {local.idEmpresaLocalRevelacao}: {local.descricao} {local.PostalCode} profissional={local.isProfissional} fotolivro={local.isFotoLivro}");

ConnectedRepository07 pedidos = new ConnectedRepository07();
pedidos.Insert(new Order { idCliente = 7, status = 1, valorTotal = 52.5, Date = DateTime.Now });
// GetByGroup filters on idCliente, so running again on the same file also prints the orders stored
// for client 7 earlier.
foreach (Order pedido in pedidos.GetByGroup(7))
    Console.WriteLine($"Order {pedido.idFotoPedido}: client {pedido.idCliente} status {pedido.status} total {pedido.valorTotal} at {pedido.Date:u}");
return 0;
