// Prints one entry of a collection and its names: dotnet run --project example -- <lib> <id>
// The connection string comes from BELBERO_CONNECTION, by default the server of scripts/mariadb.sh.
using BelbeRo.Methods;
using System;
using System.Collections.Generic;

string connectionString = Environment.GetEnvironmentVariable("BELBERO_CONNECTION")
    ?? "Server=localhost;Port=3306;Database=belbero;User ID=belbero;Password=belbero";
ushort lib = ushort.Parse(args[0]);
int id = int.Parse(args[1]);

var entry = Queries.GetBelonByID(lib, id, connectionString);
if (entry.Alert.Status != 200)
{
    Console.WriteLine(entry.Alert.Message);
    return 1;
}
Console.WriteLine($"entry {entry.Result.id}: code '{entry.Result.code}', parent {entry.Result.parent_id}, nature {entry.Result.nature}, sort {entry.Result.sort}, level {entry.Result.level}");

var names = Queries.GetNamesByWhere(lib, new Dictionary<string, List<string>> { { "master_id", new List<string> { id.ToString() } } }, connectionString);
if (names.Alert.Status != 200)
{
    Console.WriteLine(names.Alert.Message);
    return 1;
}
foreach (var name in names.Result)
{
    Console.WriteLine($"name [{name.lang}] {name.field}: {name.text}");
}
return 0;
