/*
 * Integration tests that run each Queries reader against a live MySQL-compatible server, with rows
 * inserted straight through MySqlConnector. Each test inserts a bare entry with Entry, hangs child
 * rows on its id with Insert, reads them back, and compares every mapped column in tuples.
 * ByMasterIDAndByWhere runs both readers of one child table on the same master id, so each
 * assertion covers both. Rows from earlier runs stay in the shared tables, which is why filters
 * always include a fresh master or parent id. Further tests set down what a miss, an empty filter,
 * a bad table and an unreachable server are expected to give.
 */
using BelbeRo.Methods;
using BelbeRo.Models;
using BelbeRo.Models.Responses;
using MySqlConnector;
using SMLite.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace BelbeRo.Tests
{
    /// <summary> Runs every reader against the server of scripts/mariadb.sh; each test puts in its own rows. </summary>
    public class QueriesTests
    {
        /// <summary>
        /// Library number passed to every reader; the SQL literals below name lib_1 tables
        /// directly, so changing this alone breaks the tests.
        /// </summary>
        private const ushort Lib = 1;

        private static readonly string Conn = Environment.GetEnvironmentVariable("BELBERO_CONNECTION")
            ?? "Server=localhost;Port=3306;Database=belbero;User ID=belbero;Password=belbero";

        /// <summary>
        /// Opens its own connection per call and returns the AUTO_INCREMENT id of the inserted row.
        /// </summary>
        private static uint Insert(string sql, params object[] values)
        {
            using (MySqlConnection conn = new MySqlConnection(Conn))
            {
                conn.Open();
                using (MySqlCommand command = new MySqlCommand(sql, conn))
                {
                    for (int i = 0; i < values.Length; i++)
                    {
                        // Values bind by position to @p0, @p1 and so on, so the SQL must name its
                        // placeholders in that order.
                        command.Parameters.AddWithValue("@p" + i, values[i]);
                    }
                    command.ExecuteNonQuery();
                    // LastInsertedId is a long; the cast assumes ids fit in a uint, matching the
                    // uint ids the models expose.
                    return (uint)command.LastInsertedId;
                }
            }
        }

        private static uint Entry()
        {
            // Fills only the columns every entry needs; the returned id serves as the master or
            // parent for the child rows a test adds.
            return Insert("INSERT INTO lib_1 (sort, level, nature, ratio, confirmed, count) VALUES (0, 0, 0, 0, 0, 0)");
        }

        /// <summary>
        /// ToDictionary throws ArgumentException on a repeated key, so each column may appear once
        /// per filter.
        /// </summary>
        private static Dictionary<string, List<string>> Where(params (string key, string[] values)[] pairs)
        {
            return pairs.ToDictionary(p => p.key, p => p.values.ToList());
        }

        private static Dictionary<string, List<string>> Master(uint master)
        {
            return Where(("master_id", new[] { master.ToString() }));
        }

        /// <summary> The row that the ByMasterID reader returns, then the one row of the ByWhere reader, both OK </summary>
        private static IEnumerable<T> ByMasterIDAndByWhere<T>(Func<ushort, int, string, Response<T>> one, Func<ushort, Dictionary<string, List<string>>, string, ResponseList<T>> all, uint master)
            where T : AColumns, new()
        {
            // The by-id readers take an int, hence the cast from the uint insert id.
            var single = one(Lib, (int)master, Conn);
            var list = all(Lib, Master(master), Conn);
            OK(single.Alert);
            OK(list.Alert);
            // Assert.Single fails unless the where reader found exactly one row, so each caller
            // checks both results against one expected tuple.
            return new[] { single.Result, Assert.Single(list.Result) };
        }

        private static void OK(Alert alert)
        {
            // Only the status is compared, against the 200 that Alert.OK carries.
            Assert.Equal(Alert.OK().Status, alert.Status);
        }

        [Fact]
        public void GetBelonByIDMapsTheEntry()
        {
            // Mixes set values with NULLs so the assertions show, column by column, how a NULL
            // comes back.
            uint id = Insert("INSERT INTO lib_1 (parent_id, depth, sort, level, nature, code, lib_a, id_a, lib_b, id_b, sex, value_a, value_b, value_c, value_d, ratio, confirmed, count, flag) "
                + "VALUES (7, 2, 3, 4, 5, NULL, 6, 70000, NULL, NULL, 1, 1.5, NULL, 2.5, 3.5, 90, 11, 12, NULL)");

            var response = Queries.GetBelonByID(Lib, (int)id, Conn);

            OK(response.Alert);
            var e = response.Result;
            // NULL code is expected as "" while NULL nullable columns such as lib_b and flag stay
            // null.
            Assert.Equal((Lib, id, (uint?)7, (byte?)2, 3u, 4u, (ushort)5, ""), (e.lib, e.id, e.parent_id, e.depth, e.sort, e.level, e.nature, e.code));
            Assert.Equal(((ushort)6, 70000u, (ushort?)null, (uint?)null, (byte)1), (e.lib_a, e.id_a, e.lib_b, e.id_b, e.sex));
            Assert.Equal((1.5, (double?)null, 2.5, 3.5), (e.value_a, e.value_b, e.value_c, e.value_d));
            Assert.Equal(((byte)90, 11u, 12u, (byte?)null), (e.ratio, e.confirmed, e.count, e.flag));
        }

        [Fact]
        public void GetBelonByWhereListsTheMatches()
        {
            uint parent = Entry();
            // Filtering on the fresh parent id selects only this child, whatever earlier runs left
            // in lib_1.
            uint child = Insert("INSERT INTO lib_1 (parent_id, sort, level, nature, code, ratio, confirmed, count) VALUES (@p0, 2, 1, 3, 'leaf', 0, 0, 0)", parent);

            // The filter value is a string even for a numeric column, as the where dictionary
            // holds only strings.
            var response = Queries.GetBelonByWhere(Lib, Where(("parent_id", new[] { parent.ToString() })), Conn);

            OK(response.Alert);
            var e = Assert.Single(response.Result);
            Assert.Equal((Lib, child, (uint?)parent, (byte?)null, 2u, 1u, (ushort)3, "leaf"), (e.lib, e.id, e.parent_id, e.depth, e.sort, e.level, e.nature, e.code));
        }

        [Fact]
        public void NamesOfAnEntry()
        {
            uint master = Entry();
            uint id = Insert("INSERT INTO lib_1_names (master_id, lang, field, text, weight, popularity) VALUES (@p0, NULL, 'title', 'Rose', 3, 44)", master);

            foreach (var r in ByMasterIDAndByWhere(Queries.GetNamesByMasterID, Queries.GetNamesByWhere, master))
            {
                // NULL lang is expected as "", as NULL code is on entries.
                Assert.Equal((Lib, id, master, "", "title", "Rose", (byte)3, 44u), (r.lib, r.id, r.master_id, r.lang, r.field, r.text, r.weight, r.popularity));
            }
        }

        [Fact]
        public void DescriptionsOfAnEntry()
        {
            uint master = Entry();
            uint id = Insert("INSERT INTO lib_1_descriptions (master_id, lang, field, text, weight, source_id) VALUES (@p0, 'en', 'summary', NULL, 4, NULL)", master);

            foreach (var r in ByMasterIDAndByWhere(Queries.GetDescriptionsByMasterID, Queries.GetDescriptionsByWhere, master))
            {
                // NULL text is expected as "" while NULL source_id stays null.
                Assert.Equal((Lib, id, master, "en", "summary", "", (byte)4, (uint?)null), (r.lib, r.id, r.master_id, r.lang, r.field, r.text, r.weight, r.source_id));
            }
        }

        [Fact]
        public void VarcharValuesOfAnEntry()
        {
            uint master = Entry();
            uint id = Insert("INSERT INTO lib_1_varchar (master_id, field, value, weight, source_id) VALUES (@p0, 'colour', 'red', 5, 8)", master);

            foreach (var r in ByMasterIDAndByWhere(Queries.GetVarcharByMasterID, Queries.GetVarcharByWhere, master))
            {
                Assert.Equal((Lib, id, master, "colour", "red", (byte)5, (uint?)8), (r.lib, r.id, r.master_id, r.field, r.value, r.weight, r.source_id));
            }
        }

        [Fact]
        public void BooleanValuesOfAnEntry()
        {
            uint master = Entry();
            uint id = Insert("INSERT INTO lib_1_boolean (master_id, field, value, weight, source_id) VALUES (@p0, 'edible', 1, 6, NULL)", master);

            foreach (var r in ByMasterIDAndByWhere(Queries.GetBooleanByMasterID, Queries.GetBooleanByWhere, master))
            {
                Assert.Equal((Lib, id, master, "edible", true, (byte)6, (uint?)null), (r.lib, r.id, r.master_id, r.field, r.value, r.weight, r.source_id));
            }
        }

        [Fact]
        public void DateValuesOfAnEntry()
        {
            uint master = Entry();
            uint id = Insert("INSERT INTO lib_1_date (master_id, field, value, weight, source_id) VALUES (@p0, 'found', '2020-05-17 08:30:00', 7, 9)", master);

            foreach (var r in ByMasterIDAndByWhere(Queries.GetDateByMasterID, Queries.GetDateByWhere, master))
            {
                Assert.Equal((Lib, id, master, "found", new DateTime(2020, 5, 17, 8, 30, 0), (byte)7, (uint?)9), (r.lib, r.id, r.master_id, r.field, r.value, r.weight, r.source_id));
            }
        }

        [Fact]
        public void DoubleValuesOfAnEntry()
        {
            uint master = Entry();
            uint id = Insert("INSERT INTO lib_1_double (master_id, field, value, weight, source_id) VALUES (@p0, 'height', 2.25, 8, NULL)", master);

            foreach (var r in ByMasterIDAndByWhere(Queries.GetDoubleByMasterID, Queries.GetDoubleByWhere, master))
            {
                Assert.Equal((Lib, id, master, "height", 2.25, (byte)8, (uint?)null), (r.lib, r.id, r.master_id, r.field, r.value, r.weight, r.source_id));
            }
        }

        [Fact]
        public void FilesOfAnEntry()
        {
            uint master = Entry();
            uint id = Insert("INSERT INTO lib_1_files (master_id, field, fs, value, weight, source_id) VALUES (@p0, 'photo', 'local', 'rose.jpg', 9, 10)", master);

            foreach (var r in ByMasterIDAndByWhere(Queries.GetFileByMasterID, Queries.GetFileByWhere, master))
            {
                Assert.Equal((Lib, id, master, "photo", "local", "rose.jpg", (byte)9, (uint?)10), (r.lib, r.id, r.master_id, r.field, r.fs, r.value, r.weight, r.source_id));
            }
        }

        [Fact]
        public void ValueGridOfAnEntry()
        {
            uint master = Entry();
            // row and column are quoted with backticks because column is a reserved word in MySQL.
            uint id = Insert("INSERT INTO lib_1_value (master_id, `row`, `column`, field, type, value_1, value_2, value_3, value_4, lib_1, id_1, lib_2, id_2) "
                + "VALUES (@p0, 300, 4, NULL, 'range', 1.25, NULL, 3.5, NULL, 2, 80000, NULL, 9)", master);

            foreach (var r in ByMasterIDAndByWhere(Queries.GetValueByMasterID, Queries.GetValueByWhere, master))
            {
                Assert.Equal((Lib, id, master, (ushort)300, (byte)4, "", "range"), (r.lib, r.id, r.master_id, r.row, r.column, r.field, r.type));
                Assert.Equal((1.25, (double?)null, 3.5, (double?)null), (r.value_1, r.value_2, r.value_3, r.value_4));
                Assert.Equal(((ushort)2, 80000u, (ushort?)null, 9u), (r.lib_1, r.id_1, r.lib_2, r.id_2));
            }
        }

        [Fact]
        public void FiltersFollowTheWhereRules()
        {
            uint master = Entry();
            string m = master.ToString();
            string sql = "INSERT INTO lib_1_names (master_id, lang, text, weight, popularity) VALUES (@p0, @p1, @p2, 0, 0)";
            uint enX = Insert(sql, master, "en", "x");
            uint enY = Insert(sql, master, "en", "y");
            uint frX = Insert(sql, master, "fr", "x");
            uint enEmpty = Insert(sql, master, "en", "");
            // A NULL text row with no kept id; no text filter below matches it, yet it is the
            // fifth row counted when no filter is given.
            Insert(sql, master, "en", DBNull.Value);

            List<uint> Ids(Dictionary<string, List<string>> where)
            {
                var response = Queries.GetNamesByWhere(Lib, where, Conn);
                OK(response.Alert);
                // Restricting to this master drops rows left by other tests, and sorting makes the
                // comparison independent of row order.
                return response.Result.Where(r => r.master_id == master).Select(r => r.id).OrderBy(i => i).ToList();
            }

            // One value per key: text x matches enX and frX regardless of lang.
            Assert.Equal(new[] { enX, frX }, Ids(Where(("master_id", new[] { m }), ("text", new[] { "x" }))));
            // Several values for one key match any of them: x or y gives three rows.
            Assert.Equal(new[] { enX, enY, frX }, Ids(Where(("master_id", new[] { m }), ("text", new[] { "x", "y" }))));
            // Separate keys must all hold: fr and x leaves only frX.
            Assert.Equal(new[] { frX }, Ids(Where(("master_id", new[] { m }), ("lang", new[] { "fr" }), ("text", new[] { "x" }))));
            // An empty value list is expected to match the empty-string text, not the NULL one and
            // not every row.
            Assert.Equal(new[] { enEmpty }, Ids(Where(("master_id", new[] { m }), ("text", new string[0]))));
            // A list holding null is expected to give the same single row as the empty list.
            Assert.Equal(new[] { enEmpty }, Ids(Where(("master_id", new[] { m }), ("text", new string[] { null }))));
            // An empty dictionary adds no condition, so all five rows of this master come back.
            Assert.Equal(5, Ids(Where()).Count);

            // A key carrying backticks and OR is expected to fail as one unknown column name,
            // giving a 500 alert instead of widening the match.
            var injected = Queries.GetNamesByWhere(Lib, Where(("master_id` = 0 OR `master_id", new[] { m })), Conn);
            Assert.Equal(Alert.InternalServerError("").Status, injected.Alert.Status);
            Assert.Contains("Unknown column", injected.Alert.Message);
        }

        [Fact]
        public void AMissIsOKWithTheDefaultInstance()
        {
            // Id 0 is never given by AUTO_INCREMENT, so this reads a row that does not exist.
            var one = Queries.GetBelonByID(Lib, 0, Conn);
            var all = Queries.GetBelonByWhere(Lib, Where(("id", new[] { "0" })), Conn);

            OK(one.Alert);
            // A miss is expected to yield OK with a default entry: id 0 and code null, unlike the
            // "" a stored NULL code maps to.
            Assert.Equal((0u, (string)null), (one.Result.id, one.Result.code));
            OK(all.Alert);
            Assert.Empty(all.Result);
        }

        [Fact]
        public void AFailedReadGivesAnErrorAlertAndNoResult()
        {
            // Library 999 points the readers at lib_999 tables, which the test expects a failed
            // read to name in its message.
            var one = Queries.GetBelonByID(999, 1, Conn);
            var all = Queries.GetValueByWhere(999, Where(), Conn);

            foreach (var (alert, result) in new (Alert, object)[] { (one.Alert, one.Result), (all.Alert, all.Result) })
            {
                // InternalServerError("") is used only for its 500 status.
                Assert.Equal(Alert.InternalServerError("").Status, alert.Status);
                Assert.Contains("lib_999", alert.Message);
                Assert.Null(result);
            }
        }

        [Fact]
        public void AConnectionThatFailsToOpenThrows()
        {
            // Port 1 with a two-second timeout makes the open fail fast.
            var builder = new MySqlConnectionStringBuilder(Conn) { Port = 1, ConnectionTimeout = 2 };

            // A failure to open is expected to throw MySqlException out of the reader rather than
            // come back as an error alert.
            Assert.Throws<MySqlException>(() => Queries.GetNamesByMasterID(Lib, 1, builder.ConnectionString));
        }
    }
}
