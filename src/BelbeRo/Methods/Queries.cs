/*
 * Reads rows from a MySQL catalogue in which each collection number N owns a main table lib_N and
 * side tables lib_N_names, lib_N_descriptions, lib_N_varchar, lib_N_boolean, lib_N_date,
 * lib_N_double, lib_N_files and lib_N_value. Each table has two readers: one returns the first row
 * for an id or master_id, and one returns every row that matches a column filter. The filter
 * dictionary goes through ConvertWhere, which fills a shared parameter list and returns the
 * matching WHERE text. Every method opens and disposes its own connection, keeps no state between
 * calls, and wraps the result in a response with an alert.
 */
namespace BelbeRo.Methods
{
    using MySqlConnector;
    using BelbeRo.Models;
    using BelbeRo.Models.Responses;
    using SMLite.Models;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Only static methods and constants, so concurrent calls share nothing except the connection
    /// string they are given. Each public method follows the same order: build the SQL, open a
    /// connection, execute inside a try, map each row into a model, then return OK or the caught
    /// exception message.
    /// </summary>
    public class Queries
    {
        /// <summary>
        /// Every table name starts with this prefix followed by the collection number as decimal
        /// digits, so lib 12 reads `lib_12` and its side tables `lib_12_...`.
        /// </summary>
        private const string PrefixLib = "lib_";

        /// <summary>
        /// Each side-table suffix goes straight after the number, so the names of collection 12
        /// live in `lib_12_names`. Side-table rows point back to a main-table entry through their
        /// master_id column.
        /// </summary>
        private const string SuffixName = "_names";

        private const string SuffixDescription = "_descriptions";

        private const string SuffixVarchar = "_varchar";

        private const string SuffixBoolean = "_boolean";

        private const string SuffixDate = "_date";

        private const string SuffixDouble = "_double";

        /// <summary>
        /// File rows use the plural suffix (lib_N_files), while typed values use the singular
        /// `_value`. The suffixes have to match the table names exactly, because they are
        /// concatenated without any lookup.
        /// </summary>
        private const string SuffixFile = "_files";

        private const string SuffixValue = "_value";

        private static string ConvertWhere(Dictionary<string, List<string>> whereList, List<MySqlParameter> parameters)
        {
            // where collects the finished clauses. values is reused for each key, first as the
            // placeholder list and then as the whole clause for that key.
            string where = "";
            string values = "";

            foreach (KeyValuePair<string, List<string>> keyValuePair in whereList)
            {
                List<string> names = new List<string>();

                // An empty value list is replaced by one empty string, so the clause never becomes
                // an invalid "IN ()". Because the count is still zero, the empty case takes the IN
                // branch below and yields "`col` IN (@whereN)", which matches only rows whose
                // column equals the empty string.
                foreach (string value in keyValuePair.Value.Count == 0 ? new List<string> { "" } : keyValuePair.Value)
                {
                    // The name comes from the current list size, so names stay unique across all
                    // keys, and also when the list already holds parameters. A list of two yields
                    // @where2 next.
                    string name = "@where" + parameters.Count;
                    // A null value is bound as an empty string, so it never turns into SQL NULL.
                    // As a result, rows whose column is NULL are not matched by this filter.
                    parameters.Add(new MySqlParameter(name, value ?? ""));
                    names.Add(name);
                }

                values = String.Join(", ", names);
                // Wraps the key in backticks and doubles any backtick inside it, so the key stays
                // one quoted identifier. For example, a`b becomes `a``b`.
                string column = "`" + keyValuePair.Key.Replace("`", "``") + "`";

                // Exactly one value gives an equality test. Zero or several values give IN, so
                // ["x"] yields "`c` = @where0" and ["x", "y"] yields "`c` IN (@where0, @where1)".
                if (keyValuePair.Value.Count == 1)
                {
                    values = column + " = " + values;
                }
                else
                {
                    // After this branch, the key's clause is joined to earlier ones with AND. Each
                    // extra key therefore narrows the result, while each extra value under one key
                    // widens it.
                    values = column + " IN (" + values + ")";
                }

                where = where == "" ? where + values : where + " AND " + values;
            }

            // An empty dictionary returns an empty string, so the caller's SELECT has no filter
            // and returns every row of the table.
            if (String.IsNullOrEmpty(where))
            {
                return where;
            }

            // The leading space lets callers append the result directly after the closing backtick
            // of the table name.
            return " WHERE " + where;
        }

        /// <summary>
        /// Returns the first row of the main table lib_N whose id equals the argument, mapped to
        /// ColumnsBelon. On success the alert is always OK, whether or not a row was found. Any
        /// error during execution or reading becomes an InternalServerError alert carrying the
        /// exception message.
        /// </summary>
        public static Response<ColumnsBelon> GetBelonByID(ushort lib, int id, string connectionString)
        {
            // This default-constructed instance is what the caller receives when no row matches.
            // Callers therefore tell a miss from a hit by inspecting the returned fields, not the
            // alert.
            ColumnsBelon columns = new ColumnsBelon();

            // The using block disposes the connection on every exit path, including the early
            // return from the catch.
            using (MySqlConnection conn = new MySqlConnection(connectionString))
            {
                // Opening sits outside the try, so a connection failure reaches the caller as an
                // exception rather than as an error alert.
                conn.Open();
                // The table name and the id are concatenated as decimal text. For example, lib 7
                // and id 42 give "SELECT * FROM `lib_7` WHERE `id` = 42 LIMIT 1".
                using (MySqlCommand command = new MySqlCommand("SELECT * FROM `" + PrefixLib + lib + "` WHERE `id` = " + id + " LIMIT 1", conn))
                {
                    // The try covers only execution and reading. A missing column makes GetOrdinal
                    // throw, and a NULL in a column read without an IsDBNull check makes its typed
                    // getter throw. Both end up in the catch below as error alerts.
                    try
                    {
                        using (MySqlDataReader reader = command.ExecuteReader())
                        {
                            // HasRows is checked first, and Read then advances to the single row
                            // that LIMIT 1 allows.
                            if (reader.HasRows)
                            {
                                if (reader.Read())
                                {
                                    // lib comes from the argument, not from the row, because the
                                    // table holds no collection number of its own. Nullable
                                    // numeric columns become null, and a NULL code becomes the
                                    // empty string. sort, level, nature, ratio, confirmed and
                                    // count are read directly, so they must never be NULL. The
                                    // typed getters (UInt32, Byte, UInt16, Double) decide which
                                    // column types map without an exception.
                                    columns = new ColumnsBelon
                                    {
                                        lib = lib,
                                        id = reader.GetUInt32(reader.GetOrdinal("id")),
                                        parent_id = reader.IsDBNull(reader.GetOrdinal("parent_id")) ? null : reader.GetUInt32(reader.GetOrdinal("parent_id")),
                                        depth = reader.IsDBNull(reader.GetOrdinal("depth")) ? null : reader.GetByte(reader.GetOrdinal("depth")),
                                        sort = reader.GetUInt32(reader.GetOrdinal("sort")),
                                        level = reader.GetUInt32(reader.GetOrdinal("level")),
                                        nature = reader.GetUInt16(reader.GetOrdinal("nature")),
                                        code = reader.IsDBNull(reader.GetOrdinal("code")) ? "" : reader.GetString(reader.GetOrdinal("code")),
                                        lib_a = reader.IsDBNull(reader.GetOrdinal("lib_a")) ? null : reader.GetUInt16(reader.GetOrdinal("lib_a")),
                                        id_a = reader.IsDBNull(reader.GetOrdinal("id_a")) ? null : reader.GetUInt32(reader.GetOrdinal("id_a")),
                                        lib_b = reader.IsDBNull(reader.GetOrdinal("lib_b")) ? null : reader.GetUInt16(reader.GetOrdinal("lib_b")),
                                        id_b = reader.IsDBNull(reader.GetOrdinal("id_b")) ? null : reader.GetUInt32(reader.GetOrdinal("id_b")),
                                        sex = reader.IsDBNull(reader.GetOrdinal("sex")) ? null : reader.GetByte(reader.GetOrdinal("sex")),
                                        value_a = reader.IsDBNull(reader.GetOrdinal("value_a")) ? null : reader.GetDouble(reader.GetOrdinal("value_a")),
                                        value_b = reader.IsDBNull(reader.GetOrdinal("value_b")) ? null : reader.GetDouble(reader.GetOrdinal("value_b")),
                                        value_c = reader.IsDBNull(reader.GetOrdinal("value_c")) ? null : reader.GetDouble(reader.GetOrdinal("value_c")),
                                        value_d = reader.IsDBNull(reader.GetOrdinal("value_d")) ? null : reader.GetDouble(reader.GetOrdinal("value_d")),
                                        ratio = reader.GetByte(reader.GetOrdinal("ratio")),
                                        confirmed = reader.GetUInt32(reader.GetOrdinal("confirmed")),
                                        count = reader.GetUInt32(reader.GetOrdinal("count")),
                                        flag = reader.IsDBNull(reader.GetOrdinal("flag")) ? null : reader.GetByte(reader.GetOrdinal("flag"))
                                    };
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // On failure no Result is set, so the response keeps the Result default of
                        // its own type alongside the error alert.
                        return new Response<ColumnsBelon>
                        {
                            Alert = Alert.InternalServerError(ex.Message)
                        };
                    }
                }
            }

            // Reached both when a row was read and when none matched. In the second case Result is
            // the empty instance created at the start.
            return new Response<ColumnsBelon>
            {
                Alert = Alert.OK(),
                Result = columns
            };
        }

        /// <summary>
        /// Returns every main-table row of collection lib that matches the filter, in the order the
        /// server returns them, because the query has no ORDER BY. For example, {"parent_id":
        /// ["5"], "nature": ["1", "2"]} selects the children of entry 5 whose nature is 1 or 2. An
        /// empty dictionary returns the whole table.
        /// </summary>
        public static ResponseList<ColumnsBelon> GetBelonByWhere(ushort lib, Dictionary<string, List<string>> where, string connectionString)
        {
            // The parameter list must be filled by ConvertWhere before the command is built,
            // because the WHERE text and the parameter names come from the same call.
            List<MySqlParameter> parameters = new List<MySqlParameter>();
            // A null dictionary throws here, before any connection is opened and outside the try,
            // so the caller gets the exception instead of an alert.
            string sqlWhere = ConvertWhere(where, parameters);
            List<ColumnsBelon> columnsBelonList = new List<ColumnsBelon>();

            using (MySqlConnection conn = new MySqlConnection(connectionString))
            {
                conn.Open();
                // sqlWhere is either empty or begins with a space, so it can follow the closing
                // backtick of the table name directly.
                using (MySqlCommand command = new MySqlCommand("SELECT * FROM `" + PrefixLib + lib + "`" + sqlWhere, conn))
                {
                    // The parameters are attached before execution. Every placeholder in sqlWhere
                    // has a matching entry here, because both were produced from the same list.
                    command.Parameters.AddRange(parameters.ToArray());

                    try
                    {
                        using (MySqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                // Reads all matching rows into memory. If a row fails to map
                                // partway through, the catch returns a fresh response, and the
                                // rows already read are discarded.
                                while (reader.Read())
                                {
                                    // This mapping is the same as in GetBelonByID. A schema change
                                    // to lib_N has to be made in both places, or the two readers
                                    // will disagree.
                                    columnsBelonList.Add(new ColumnsBelon
                                    {
                                        lib = lib,
                                        id = reader.GetUInt32(reader.GetOrdinal("id")),
                                        parent_id = reader.IsDBNull(reader.GetOrdinal("parent_id")) ? null : reader.GetUInt32(reader.GetOrdinal("parent_id")),
                                        depth = reader.IsDBNull(reader.GetOrdinal("depth")) ? null : reader.GetByte(reader.GetOrdinal("depth")),
                                        sort = reader.GetUInt32(reader.GetOrdinal("sort")),
                                        level = reader.GetUInt32(reader.GetOrdinal("level")),
                                        nature = reader.GetUInt16(reader.GetOrdinal("nature")),
                                        code = reader.IsDBNull(reader.GetOrdinal("code")) ? "" : reader.GetString(reader.GetOrdinal("code")),
                                        lib_a = reader.IsDBNull(reader.GetOrdinal("lib_a")) ? null : reader.GetUInt16(reader.GetOrdinal("lib_a")),
                                        id_a = reader.IsDBNull(reader.GetOrdinal("id_a")) ? null : reader.GetUInt32(reader.GetOrdinal("id_a")),
                                        lib_b = reader.IsDBNull(reader.GetOrdinal("lib_b")) ? null : reader.GetUInt16(reader.GetOrdinal("lib_b")),
                                        id_b = reader.IsDBNull(reader.GetOrdinal("id_b")) ? null : reader.GetUInt32(reader.GetOrdinal("id_b")),
                                        sex = reader.IsDBNull(reader.GetOrdinal("sex")) ? null : reader.GetByte(reader.GetOrdinal("sex")),
                                        value_a = reader.IsDBNull(reader.GetOrdinal("value_a")) ? null : reader.GetDouble(reader.GetOrdinal("value_a")),
                                        value_b = reader.IsDBNull(reader.GetOrdinal("value_b")) ? null : reader.GetDouble(reader.GetOrdinal("value_b")),
                                        value_c = reader.IsDBNull(reader.GetOrdinal("value_c")) ? null : reader.GetDouble(reader.GetOrdinal("value_c")),
                                        value_d = reader.IsDBNull(reader.GetOrdinal("value_d")) ? null : reader.GetDouble(reader.GetOrdinal("value_d")),
                                        ratio = reader.GetByte(reader.GetOrdinal("ratio")),
                                        confirmed = reader.GetUInt32(reader.GetOrdinal("confirmed")),
                                        count = reader.GetUInt32(reader.GetOrdinal("count")),
                                        flag = reader.IsDBNull(reader.GetOrdinal("flag")) ? null : reader.GetByte(reader.GetOrdinal("flag"))
                                    });
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The error response carries no list, so callers should read the alert
                        // before using Result.
                        return new ResponseList<ColumnsBelon>
                        {
                            Alert = Alert.InternalServerError(ex.Message)
                        };
                    }
                }
            }

            // When nothing matches, Result is an empty list rather than null, and the alert is
            // still OK.
            return new ResponseList<ColumnsBelon>
            {
                Alert = Alert.OK(),
                Result = columnsBelonList
            };
        }

        /// <summary>
        /// Returns one row of lib_N_names whose master_id equals the argument. A master entry can
        /// have several name rows, for example one per lang or field, and LIMIT 1 with no ORDER BY
        /// lets the server choose which one is returned. To get them all, use GetNamesByWhere with
        /// a master_id filter.
        /// </summary>
        public static Response<ColumnsName> GetNamesByMasterID(ushort lib, int id, string connectionString)
        {
            ColumnsName columns = new ColumnsName();

            using (MySqlConnection conn = new MySqlConnection(connectionString))
            {
                conn.Open();
                // For example, lib 3 and id 10 give "SELECT * FROM `lib_3_names` WHERE `master_id`
                // = 10 LIMIT 1".
                using (MySqlCommand command = new MySqlCommand("SELECT * FROM `" + PrefixLib + lib + SuffixName + "` WHERE `master_id` = " + id + " LIMIT 1", conn))
                {
                    try
                    {
                        using (MySqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                if (reader.Read())
                                {
                                    // lang, field and text fall back to the empty string when
                                    // NULL. weight and popularity are read directly, so a NULL in
                                    // either raises an error caught below.
                                    columns = new ColumnsName
                                    {
                                        lib = lib,
                                        id = reader.GetUInt32(reader.GetOrdinal("id")),
                                        master_id = reader.GetUInt32(reader.GetOrdinal("master_id")),
                                        lang = reader.IsDBNull(reader.GetOrdinal("lang")) ? "" : reader.GetString(reader.GetOrdinal("lang")),
                                        field = reader.IsDBNull(reader.GetOrdinal("field")) ? "" : reader.GetString(reader.GetOrdinal("field")),
                                        text = reader.IsDBNull(reader.GetOrdinal("text")) ? "" : reader.GetString(reader.GetOrdinal("text")),
                                        weight = reader.GetByte(reader.GetOrdinal("weight")),
                                        popularity = reader.GetUInt32(reader.GetOrdinal("popularity"))
                                    };
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure in execution or mapping is reported only through the alert
                        // message.
                        return new Response<ColumnsName>
                        {
                            Alert = Alert.InternalServerError(ex.Message)
                        };
                    }
                }
            }

            // An OK alert also covers the no-row case, in which Result is the default ColumnsName
            // created at the start.
            return new Response<ColumnsName>
            {
                Alert = Alert.OK(),
                Result = columns
            };
        }

        /// <summary>
        /// Returns every name row matching the filter. A typical call passes {"master_id": ["42"],
        /// "lang": ["en", "fr"]} to get the English and French names of entry 42. An empty
        /// dictionary returns the whole names table of the collection.
        /// </summary>
        public static ResponseList<ColumnsName> GetNamesByWhere(ushort lib, Dictionary<string, List<string>> where, string connectionString)
        {
            List<MySqlParameter> parameters = new List<MySqlParameter>();
            string sqlWhere = ConvertWhere(where, parameters);
            List<ColumnsName> columnsNamesList = new List<ColumnsName>();

            using (MySqlConnection conn = new MySqlConnection(connectionString))
            {
                conn.Open();
                // The table name is lib_N_names, and the filter text from ConvertWhere is appended
                // directly after it.
                using (MySqlCommand command = new MySqlCommand("SELECT * FROM `" + PrefixLib + lib + SuffixName + "`" + sqlWhere, conn))
                {
                    command.Parameters.AddRange(parameters.ToArray());

                    try
                    {
                        using (MySqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    // The NULL handling is the same as in GetNamesByMasterID. Both
                                    // mappings must change together if the names table changes.
                                    columnsNamesList.Add(new ColumnsName
                                    {
                                        lib = lib,
                                        id = reader.GetUInt32(reader.GetOrdinal("id")),
                                        master_id = reader.GetUInt32(reader.GetOrdinal("master_id")),
                                        lang = reader.IsDBNull(reader.GetOrdinal("lang")) ? "" : reader.GetString(reader.GetOrdinal("lang")),
                                        field = reader.IsDBNull(reader.GetOrdinal("field")) ? "" : reader.GetString(reader.GetOrdinal("field")),
                                        text = reader.IsDBNull(reader.GetOrdinal("text")) ? "" : reader.GetString(reader.GetOrdinal("text")),
                                        weight = reader.GetByte(reader.GetOrdinal("weight")),
                                        popularity = reader.GetUInt32(reader.GetOrdinal("popularity"))
                                    });
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Rows read before a failure are dropped, and only the error alert is
                        // returned.
                        return new ResponseList<ColumnsName>
                        {
                            Alert = Alert.InternalServerError(ex.Message)
                        };
                    }
                }
            }

            // An empty list with an OK alert means no name row matched.
            return new ResponseList<ColumnsName>
            {
                Alert = Alert.OK(),
                Result = columnsNamesList
            };
        }

        /// <summary>
        /// Returns one row of lib_N_descriptions for the given master_id. As with names, several
        /// rows can share a master_id, and the server chooses which one LIMIT 1 returns.
        /// </summary>
        public static Response<ColumnsDescription> GetDescriptionsByMasterID(ushort lib, int id, string connectionString)
        {
            ColumnsDescription columns = new ColumnsDescription();

            using (MySqlConnection conn = new MySqlConnection(connectionString))
            {
                conn.Open();
                // For example, lib 3 and id 10 give "SELECT * FROM `lib_3_descriptions` WHERE
                // `master_id` = 10 LIMIT 1".
                using (MySqlCommand command = new MySqlCommand("SELECT * FROM `" + PrefixLib + lib + SuffixDescription + "` WHERE `master_id` = " + id + " LIMIT 1", conn))
                {
                    try
                    {
                        using (MySqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                if (reader.Read())
                                {
                                    // Unlike the names readers, these readers take lang and field
                                    // without an IsDBNull check, so a NULL in either makes the
                                    // getter throw and the method returns an error alert. text
                                    // falls back to the empty string, and source_id becomes null.
                                    columns = new ColumnsDescription
                                    {
                                        lib = lib,
                                        id = reader.GetUInt32(reader.GetOrdinal("id")),
                                        master_id = reader.GetUInt32(reader.GetOrdinal("master_id")),
                                        lang = reader.GetString(reader.GetOrdinal("lang")),
                                        field = reader.GetString(reader.GetOrdinal("field")),
                                        text = reader.IsDBNull(reader.GetOrdinal("text")) ? "" : reader.GetString(reader.GetOrdinal("text")),
                                        weight = reader.GetByte(reader.GetOrdinal("weight")),
                                        source_id = reader.IsDBNull(reader.GetOrdinal("source_id")) ? null : reader.GetUInt32(reader.GetOrdinal("source_id"))
                                    };
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception message is passed to the alert unchanged.
                        return new Response<ColumnsDescription>
                        {
                            Alert = Alert.InternalServerError(ex.Message)
                        };
                    }
                }
            }

            // The alert is OK both when a row was read and when none matched.
            return new Response<ColumnsDescription>
            {
                Alert = Alert.OK(),
                Result = columns
            };
        }

        /// <summary>
        /// Returns every description row matching the filter. For example, {"master_id": ["42"]}
        /// returns all descriptions of entry 42 across languages and fields.
        /// </summary>
        public static ResponseList<ColumnsDescription> GetDescriptionsByWhere(ushort lib, Dictionary<string, List<string>> where, string connectionString)
        {
            List<MySqlParameter> parameters = new List<MySqlParameter>();
            string sqlWhere = ConvertWhere(where, parameters);
            List<ColumnsDescription> columnsDescriptionsList = new List<ColumnsDescription>();

            using (MySqlConnection conn = new MySqlConnection(connectionString))
            {
                conn.Open();
                // The query reads from lib_N_descriptions, where N is the decimal collection
                // number.
                using (MySqlCommand command = new MySqlCommand("SELECT * FROM `" + PrefixLib + lib + SuffixDescription + "`" + sqlWhere, conn))
                {
                    command.Parameters.AddRange(parameters.ToArray());

                    try
                    {
                        using (MySqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    // This mapping matches the one in GetDescriptionsByMasterID,
                                    // including the unchecked reads of lang and field.
                                    columnsDescriptionsList.Add(new ColumnsDescription
                                    {
                                        lib = lib,
                                        id = reader.GetUInt32(reader.GetOrdinal("id")),
                                        master_id = reader.GetUInt32(reader.GetOrdinal("master_id")),
                                        lang = reader.GetString(reader.GetOrdinal("lang")),
                                        field = reader.GetString(reader.GetOrdinal("field")),
                                        text = reader.IsDBNull(reader.GetOrdinal("text")) ? "" : reader.GetString(reader.GetOrdinal("text")),
                                        weight = reader.GetByte(reader.GetOrdinal("weight")),
                                        source_id = reader.IsDBNull(reader.GetOrdinal("source_id")) ? null : reader.GetUInt32(reader.GetOrdinal("source_id"))
                                    });
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A single bad row discards the whole result.
                        return new ResponseList<ColumnsDescription>
                        {
                            Alert = Alert.InternalServerError(ex.Message)
                        };
                    }
                }
            }

            // The list is empty rather than null when nothing matched.
            return new ResponseList<ColumnsDescription>
            {
                Alert = Alert.OK(),
                Result = columnsDescriptionsList
            };
        }

        /// <summary>
        /// Returns one row of lib_N_varchar for the master_id, holding a string value under a field
        /// name. Which row comes back when several share the master_id is left to the server.
        /// </summary>
        public static Response<ColumnsVarchar> GetVarcharByMasterID(ushort lib, int id, string connectionString)
        {
            ColumnsVarchar columns = new ColumnsVarchar();

            using (MySqlConnection conn = new MySqlConnection(connectionString))
            {
                conn.Open();
                // For example, lib 3 and id 10 give "SELECT * FROM `lib_3_varchar` WHERE
                // `master_id` = 10 LIMIT 1".
                using (MySqlCommand command = new MySqlCommand("SELECT * FROM `" + PrefixLib + lib + SuffixVarchar + "` WHERE `master_id` = " + id + " LIMIT 1", conn))
                {
                    try
                    {
                        using (MySqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                if (reader.Read())
                                {
                                    // field, value and weight are read without NULL checks, so any
                                    // NULL among them turns the call into an error alert. Only
                                    // source_id may be NULL and map to null.
                                    columns = new ColumnsVarchar
                                    {
                                        lib = lib,
                                        id = reader.GetUInt32(reader.GetOrdinal("id")),
                                        master_id = reader.GetUInt32(reader.GetOrdinal("master_id")),
                                        field = reader.GetString(reader.GetOrdinal("field")),
                                        value = reader.GetString(reader.GetOrdinal("value")),
                                        weight = reader.GetByte(reader.GetOrdinal("weight")),
                                        source_id = reader.IsDBNull(reader.GetOrdinal("source_id")) ? null : reader.GetUInt32(reader.GetOrdinal("source_id"))
                                    };
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // On error, the response has only the alert set.
                        return new Response<ColumnsVarchar>
                        {
                            Alert = Alert.InternalServerError(ex.Message)
                        };
                    }
                }
            }

            // A miss returns the default ColumnsVarchar with an OK alert.
            return new Response<ColumnsVarchar>
            {
                Alert = Alert.OK(),
                Result = columns
            };
        }

        /// <summary>
        /// Returns every varchar row matching the filter. Filtering on field as well, for example
        /// {"master_id": ["42"], "field": ["title"]}, selects the values of one field for one
        /// entry.
        /// </summary>
        public static ResponseList<ColumnsVarchar> GetVarcharByWhere(ushort lib, Dictionary<string, List<string>> where, string connectionString)
        {
            List<MySqlParameter> parameters = new List<MySqlParameter>();
            string sqlWhere = ConvertWhere(where, parameters);
            List<ColumnsVarchar> columnsVarcharsList = new List<ColumnsVarchar>();

            using (MySqlConnection conn = new MySqlConnection(connectionString))
            {
                conn.Open();
                // The query reads from lib_N_varchar.
                using (MySqlCommand command = new MySqlCommand("SELECT * FROM `" + PrefixLib + lib + SuffixVarchar + "`" + sqlWhere, conn))
                {
                    command.Parameters.AddRange(parameters.ToArray());

                    try
                    {
                        using (MySqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    // This mapping must stay in step with GetVarcharByMasterID.
                                    columnsVarcharsList.Add(new ColumnsVarchar
                                    {
                                        lib = lib,
                                        id = reader.GetUInt32(reader.GetOrdinal("id")),
                                        master_id = reader.GetUInt32(reader.GetOrdinal("master_id")),
                                        field = reader.GetString(reader.GetOrdinal("field")),
                                        value = reader.GetString(reader.GetOrdinal("value")),
                                        weight = reader.GetByte(reader.GetOrdinal("weight")),
                                        source_id = reader.IsDBNull(reader.GetOrdinal("source_id")) ? null : reader.GetUInt32(reader.GetOrdinal("source_id"))
                                    });
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Rows read before a failure are not returned.
                        return new ResponseList<ColumnsVarchar>
                        {
                            Alert = Alert.InternalServerError(ex.Message)
                        };
                    }
                }
            }

            // An empty list with an OK alert means no matches.
            return new ResponseList<ColumnsVarchar>
            {
                Alert = Alert.OK(),
                Result = columnsVarcharsList
            };
        }

        /// <summary>
        /// Returns one row of lib_N_boolean for the master_id. The value column is read through
        /// GetBoolean, so its stored type must be one the driver converts to bool.
        /// </summary>
        public static Response<ColumnsBoolean> GetBooleanByMasterID(ushort lib, int id, string connectionString)
        {
            ColumnsBoolean columns = new ColumnsBoolean();

            using (MySqlConnection conn = new MySqlConnection(connectionString))
            {
                conn.Open();
                // For example, lib 3 and id 10 give "SELECT * FROM `lib_3_boolean` WHERE
                // `master_id` = 10 LIMIT 1".
                using (MySqlCommand command = new MySqlCommand("SELECT * FROM `" + PrefixLib + lib + SuffixBoolean + "` WHERE `master_id` = " + id + " LIMIT 1", conn))
                {
                    try
                    {
                        using (MySqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                if (reader.Read())
                                {
                                    // value is not nullable here, so a NULL value makes GetBoolean
                                    // throw and the call returns an error alert.
                                    columns = new ColumnsBoolean
                                    {
                                        lib = lib,
                                        id = reader.GetUInt32(reader.GetOrdinal("id")),
                                        master_id = reader.GetUInt32(reader.GetOrdinal("master_id")),
                                        field = reader.GetString(reader.GetOrdinal("field")),
                                        value = reader.GetBoolean(reader.GetOrdinal("value")),
                                        weight = reader.GetByte(reader.GetOrdinal("weight")),
                                        source_id = reader.IsDBNull(reader.GetOrdinal("source_id")) ? null : reader.GetUInt32(reader.GetOrdinal("source_id"))
                                    };
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception text becomes the alert message.
                        return new Response<ColumnsBoolean>
                        {
                            Alert = Alert.InternalServerError(ex.Message)
                        };
                    }
                }
            }

            // A miss returns the default ColumnsBoolean with an OK alert.
            return new Response<ColumnsBoolean>
            {
                Alert = Alert.OK(),
                Result = columns
            };
        }

        /// <summary>
        /// Returns every boolean row matching the filter. Filter values are still bound as strings,
        /// so a filter on value passes text such as "1" and leaves the comparison to the server.
        /// </summary>
        public static ResponseList<ColumnsBoolean> GetBooleanByWhere(ushort lib, Dictionary<string, List<string>> where, string connectionString)
        {
            List<MySqlParameter> parameters = new List<MySqlParameter>();
            string sqlWhere = ConvertWhere(where, parameters);
            List<ColumnsBoolean> columnsBooleansList = new List<ColumnsBoolean>();

            using (MySqlConnection conn = new MySqlConnection(connectionString))
            {
                conn.Open();
                // The query reads from lib_N_boolean.
                using (MySqlCommand command = new MySqlCommand("SELECT * FROM `" + PrefixLib + lib + SuffixBoolean + "`" + sqlWhere, conn))
                {
                    command.Parameters.AddRange(parameters.ToArray());

                    try
                    {
                        using (MySqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    // This mapping must stay in step with GetBooleanByMasterID.
                                    columnsBooleansList.Add(new ColumnsBoolean
                                    {
                                        lib = lib,
                                        id = reader.GetUInt32(reader.GetOrdinal("id")),
                                        master_id = reader.GetUInt32(reader.GetOrdinal("master_id")),
                                        field = reader.GetString(reader.GetOrdinal("field")),
                                        value = reader.GetBoolean(reader.GetOrdinal("value")),
                                        weight = reader.GetByte(reader.GetOrdinal("weight")),
                                        source_id = reader.IsDBNull(reader.GetOrdinal("source_id")) ? null : reader.GetUInt32(reader.GetOrdinal("source_id"))
                                    });
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Rows read before a failure are not returned.
                        return new ResponseList<ColumnsBoolean>
                        {
                            Alert = Alert.InternalServerError(ex.Message)
                        };
                    }
                }
            }

            // An empty list with an OK alert means no matches.
            return new ResponseList<ColumnsBoolean>
            {
                Alert = Alert.OK(),
                Result = columnsBooleansList
            };
        }

        /// <summary>
        /// Returns one row of lib_N_date for the master_id, with value read through GetDateTime.
        /// </summary>
        public static Response<ColumnsDate> GetDateByMasterID(ushort lib, int id, string connectionString)
        {
            ColumnsDate columns = new ColumnsDate();

            using (MySqlConnection conn = new MySqlConnection(connectionString))
            {
                conn.Open();
                // For example, lib 3 and id 10 give "SELECT * FROM `lib_3_date` WHERE `master_id`
                // = 10 LIMIT 1".
                using (MySqlCommand command = new MySqlCommand("SELECT * FROM `" + PrefixLib + lib + SuffixDate + "` WHERE `master_id` = " + id + " LIMIT 1", conn))
                {
                    try
                    {
                        using (MySqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                if (reader.Read())
                                {
                                    // value has no NULL check, so a NULL date, or one the driver
                                    // cannot convert, throws and becomes an error alert. source_id
                                    // alone may map to null.
                                    columns = new ColumnsDate
                                    {
                                        lib = lib,
                                        id = reader.GetUInt32(reader.GetOrdinal("id")),
                                        master_id = reader.GetUInt32(reader.GetOrdinal("master_id")),
                                        field = reader.GetString(reader.GetOrdinal("field")),
                                        value = reader.GetDateTime(reader.GetOrdinal("value")),
                                        weight = reader.GetByte(reader.GetOrdinal("weight")),
                                        source_id = reader.IsDBNull(reader.GetOrdinal("source_id")) ? null : reader.GetUInt32(reader.GetOrdinal("source_id"))
                                    };
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception text becomes the alert message.
                        return new Response<ColumnsDate>
                        {
                            Alert = Alert.InternalServerError(ex.Message)
                        };
                    }
                }
            }

            // A miss returns the default ColumnsDate with an OK alert.
            return new Response<ColumnsDate>
            {
                Alert = Alert.OK(),
                Result = columns
            };
        }

        /// <summary>
        /// Returns every date row matching the filter. A date filter value is bound as a string, so
        /// its text form is what the server compares against.
        /// </summary>
        public static ResponseList<ColumnsDate> GetDateByWhere(ushort lib, Dictionary<string, List<string>> where, string connectionString)
        {
            List<MySqlParameter> parameters = new List<MySqlParameter>();
            string sqlWhere = ConvertWhere(where, parameters);
            List<ColumnsDate> columnsDatesList = new List<ColumnsDate>();

            using (MySqlConnection conn = new MySqlConnection(connectionString))
            {
                conn.Open();
                // The query reads from lib_N_date.
                using (MySqlCommand command = new MySqlCommand("SELECT * FROM `" + PrefixLib + lib + SuffixDate + "`" + sqlWhere, conn))
                {
                    command.Parameters.AddRange(parameters.ToArray());

                    try
                    {
                        using (MySqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    // This mapping must stay in step with GetDateByMasterID.
                                    columnsDatesList.Add(new ColumnsDate
                                    {
                                        lib = lib,
                                        id = reader.GetUInt32(reader.GetOrdinal("id")),
                                        master_id = reader.GetUInt32(reader.GetOrdinal("master_id")),
                                        field = reader.GetString(reader.GetOrdinal("field")),
                                        value = reader.GetDateTime(reader.GetOrdinal("value")),
                                        weight = reader.GetByte(reader.GetOrdinal("weight")),
                                        source_id = reader.IsDBNull(reader.GetOrdinal("source_id")) ? null : reader.GetUInt32(reader.GetOrdinal("source_id"))
                                    });
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Rows read before a failure are not returned.
                        return new ResponseList<ColumnsDate>
                        {
                            Alert = Alert.InternalServerError(ex.Message)
                        };
                    }
                }
            }

            // An empty list with an OK alert means no matches.
            return new ResponseList<ColumnsDate>
            {
                Alert = Alert.OK(),
                Result = columnsDatesList
            };
        }

        /// <summary>
        /// Returns one row of lib_N_double for the master_id, with a non-nullable value read
        /// through GetDouble.
        /// </summary>
        public static Response<ColumnsDouble> GetDoubleByMasterID(ushort lib, int id, string connectionString)
        {
            ColumnsDouble columns = new ColumnsDouble();

            using (MySqlConnection conn = new MySqlConnection(connectionString))
            {
                conn.Open();
                // For example, lib 3 and id 10 give "SELECT * FROM `lib_3_double` WHERE
                // `master_id` = 10 LIMIT 1".
                using (MySqlCommand command = new MySqlCommand("SELECT * FROM `" + PrefixLib + lib + SuffixDouble + "` WHERE `master_id` = " + id + " LIMIT 1", conn))
                {
                    try
                    {
                        using (MySqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                if (reader.Read())
                                {
                                    // field, value and weight must be non-NULL. source_id is the
                                    // only column mapped to null.
                                    columns = new ColumnsDouble
                                    {
                                        lib = lib,
                                        id = reader.GetUInt32(reader.GetOrdinal("id")),
                                        master_id = reader.GetUInt32(reader.GetOrdinal("master_id")),
                                        field = reader.GetString(reader.GetOrdinal("field")),
                                        value = reader.GetDouble(reader.GetOrdinal("value")),
                                        weight = reader.GetByte(reader.GetOrdinal("weight")),
                                        source_id = reader.IsDBNull(reader.GetOrdinal("source_id")) ? null : reader.GetUInt32(reader.GetOrdinal("source_id"))
                                    };
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception text becomes the alert message.
                        return new Response<ColumnsDouble>
                        {
                            Alert = Alert.InternalServerError(ex.Message)
                        };
                    }
                }
            }

            // A miss returns the default ColumnsDouble with an OK alert.
            return new Response<ColumnsDouble>
            {
                Alert = Alert.OK(),
                Result = columns
            };
        }

        /// <summary>
        /// Returns every double row matching the filter. Numbers in the filter are passed as
        /// strings, for example {"value": ["2.5"]}, and the server compares them.
        /// </summary>
        public static ResponseList<ColumnsDouble> GetDoubleByWhere(ushort lib, Dictionary<string, List<string>> where, string connectionString)
        {
            List<MySqlParameter> parameters = new List<MySqlParameter>();
            string sqlWhere = ConvertWhere(where, parameters);
            List<ColumnsDouble> columnsDoublesList = new List<ColumnsDouble>();

            using (MySqlConnection conn = new MySqlConnection(connectionString))
            {
                conn.Open();
                // The query reads from lib_N_double.
                using (MySqlCommand command = new MySqlCommand("SELECT * FROM `" + PrefixLib + lib + SuffixDouble + "`" + sqlWhere, conn))
                {
                    command.Parameters.AddRange(parameters.ToArray());

                    try
                    {
                        using (MySqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    // This mapping must stay in step with GetDoubleByMasterID.
                                    columnsDoublesList.Add(new ColumnsDouble
                                    {
                                        lib = lib,
                                        id = reader.GetUInt32(reader.GetOrdinal("id")),
                                        master_id = reader.GetUInt32(reader.GetOrdinal("master_id")),
                                        field = reader.GetString(reader.GetOrdinal("field")),
                                        value = reader.GetDouble(reader.GetOrdinal("value")),
                                        weight = reader.GetByte(reader.GetOrdinal("weight")),
                                        source_id = reader.IsDBNull(reader.GetOrdinal("source_id")) ? null : reader.GetUInt32(reader.GetOrdinal("source_id"))
                                    });
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Rows read before a failure are not returned.
                        return new ResponseList<ColumnsDouble>
                        {
                            Alert = Alert.InternalServerError(ex.Message)
                        };
                    }
                }
            }

            // An empty list with an OK alert means no matches.
            return new ResponseList<ColumnsDouble>
            {
                Alert = Alert.OK(),
                Result = columnsDoublesList
            };
        }

        /// <summary>
        /// Returns one row of lib_N_files for the master_id. Besides field, each file row carries
        /// two strings, fs and value, and both are required.
        /// </summary>
        public static Response<ColumnsFile> GetFileByMasterID(ushort lib, int id, string connectionString)
        {
            ColumnsFile columns = new ColumnsFile();

            using (MySqlConnection conn = new MySqlConnection(connectionString))
            {
                conn.Open();
                // For example, lib 3 and id 10 give "SELECT * FROM `lib_3_files` WHERE `master_id`
                // = 10 LIMIT 1", using the plural suffix.
                using (MySqlCommand command = new MySqlCommand("SELECT * FROM `" + PrefixLib + lib + SuffixFile + "` WHERE `master_id` = " + id + " LIMIT 1", conn))
                {
                    try
                    {
                        using (MySqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                if (reader.Read())
                                {
                                    // field, fs, value and weight are read without NULL checks, so
                                    // a NULL in any of them returns an error alert. source_id may
                                    // be null.
                                    columns = new ColumnsFile
                                    {
                                        lib = lib,
                                        id = reader.GetUInt32(reader.GetOrdinal("id")),
                                        master_id = reader.GetUInt32(reader.GetOrdinal("master_id")),
                                        field = reader.GetString(reader.GetOrdinal("field")),
                                        fs = reader.GetString(reader.GetOrdinal("fs")),
                                        value = reader.GetString(reader.GetOrdinal("value")),
                                        weight = reader.GetByte(reader.GetOrdinal("weight")),
                                        source_id = reader.IsDBNull(reader.GetOrdinal("source_id")) ? null : reader.GetUInt32(reader.GetOrdinal("source_id"))
                                    };
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception text becomes the alert message.
                        return new Response<ColumnsFile>
                        {
                            Alert = Alert.InternalServerError(ex.Message)
                        };
                    }
                }
            }

            // A miss returns the default ColumnsFile with an OK alert.
            return new Response<ColumnsFile>
            {
                Alert = Alert.OK(),
                Result = columns
            };
        }

        /// <summary>
        /// Returns every file row matching the filter, for example all files of entry 42 with
        /// {"master_id": ["42"]}.
        /// </summary>
        public static ResponseList<ColumnsFile> GetFileByWhere(ushort lib, Dictionary<string, List<string>> where, string connectionString)
        {
            List<MySqlParameter> parameters = new List<MySqlParameter>();
            string sqlWhere = ConvertWhere(where, parameters);
            List<ColumnsFile> columnsFilesList = new List<ColumnsFile>();

            using (MySqlConnection conn = new MySqlConnection(connectionString))
            {
                conn.Open();
                // The query reads from lib_N_files.
                using (MySqlCommand command = new MySqlCommand("SELECT * FROM `" + PrefixLib + lib + SuffixFile + "`" + sqlWhere, conn))
                {
                    command.Parameters.AddRange(parameters.ToArray());

                    try
                    {
                        using (MySqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    // This mapping must stay in step with GetFileByMasterID,
                                    // including fs.
                                    columnsFilesList.Add(new ColumnsFile
                                    {
                                        lib = lib,
                                        id = reader.GetUInt32(reader.GetOrdinal("id")),
                                        master_id = reader.GetUInt32(reader.GetOrdinal("master_id")),
                                        field = reader.GetString(reader.GetOrdinal("field")),
                                        fs = reader.GetString(reader.GetOrdinal("fs")),
                                        value = reader.GetString(reader.GetOrdinal("value")),
                                        weight = reader.GetByte(reader.GetOrdinal("weight")),
                                        source_id = reader.IsDBNull(reader.GetOrdinal("source_id")) ? null : reader.GetUInt32(reader.GetOrdinal("source_id"))
                                    });
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Rows read before a failure are not returned.
                        return new ResponseList<ColumnsFile>
                        {
                            Alert = Alert.InternalServerError(ex.Message)
                        };
                    }
                }
            }

            // An empty list with an OK alert means no matches.
            return new ResponseList<ColumnsFile>
            {
                Alert = Alert.OK(),
                Result = columnsFilesList
            };
        }

        /// <summary>
        /// Returns one row of lib_N_value for the master_id. Each row is addressed by a row and
        /// column number and can hold up to four doubles and two pairs of UInt16 and UInt32
        /// numbers. Those pairs have the same shape as a collection number and entry id. Many rows
        /// usually share a master_id, so LIMIT 1 returns only the one the server picks.
        /// </summary>
        public static Response<ColumnsValue> GetValueByMasterID(ushort lib, int id, string connectionString)
        {
            ColumnsValue columns = new ColumnsValue();

            using (MySqlConnection conn = new MySqlConnection(connectionString))
            {
                conn.Open();
                // For example, lib 3 and id 10 give "SELECT * FROM `lib_3_value` WHERE `master_id`
                // = 10 LIMIT 1".
                using (MySqlCommand command = new MySqlCommand("SELECT * FROM `" + PrefixLib + lib + SuffixValue + "` WHERE `master_id` = " + id + " LIMIT 1", conn))
                {
                    try
                    {
                        using (MySqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                if (reader.Read())
                                {
                                    // row and column are required and read as UInt16 and Byte.
                                    // field and type fall back to the empty string. Each of
                                    // value_1..value_4, lib_1, id_1, lib_2 and id_2 is null
                                    // independently when its column is NULL, so a half-filled pair
                                    // is kept as it is.
                                    columns = new ColumnsValue
                                    {
                                        lib = lib,
                                        id = reader.GetUInt32(reader.GetOrdinal("id")),
                                        master_id = reader.GetUInt32(reader.GetOrdinal("master_id")),
                                        row = reader.GetUInt16(reader.GetOrdinal("row")),
                                        column = reader.GetByte(reader.GetOrdinal("column")),
                                        field = reader.IsDBNull(reader.GetOrdinal("field")) ? "" : reader.GetString(reader.GetOrdinal("field")),
                                        type = reader.IsDBNull(reader.GetOrdinal("type")) ? "" : reader.GetString(reader.GetOrdinal("type")),
                                        value_1 = reader.IsDBNull(reader.GetOrdinal("value_1")) ? null : reader.GetDouble(reader.GetOrdinal("value_1")),
                                        value_2 = reader.IsDBNull(reader.GetOrdinal("value_2")) ? null : reader.GetDouble(reader.GetOrdinal("value_2")),
                                        value_3 = reader.IsDBNull(reader.GetOrdinal("value_3")) ? null : reader.GetDouble(reader.GetOrdinal("value_3")),
                                        value_4 = reader.IsDBNull(reader.GetOrdinal("value_4")) ? null : reader.GetDouble(reader.GetOrdinal("value_4")),
                                        lib_1 = reader.IsDBNull(reader.GetOrdinal("lib_1")) ? null : reader.GetUInt16(reader.GetOrdinal("lib_1")),
                                        id_1 = reader.IsDBNull(reader.GetOrdinal("id_1")) ? null : reader.GetUInt32(reader.GetOrdinal("id_1")),
                                        lib_2 = reader.IsDBNull(reader.GetOrdinal("lib_2")) ? null : reader.GetUInt16(reader.GetOrdinal("lib_2")),
                                        id_2 = reader.IsDBNull(reader.GetOrdinal("id_2")) ? null : reader.GetUInt32(reader.GetOrdinal("id_2"))
                                    };
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception text becomes the alert message.
                        return new Response<ColumnsValue>
                        {
                            Alert = Alert.InternalServerError(ex.Message)
                        };
                    }
                }
            }

            // A miss returns the default ColumnsValue with an OK alert.
            return new Response<ColumnsValue>
            {
                Alert = Alert.OK(),
                Result = columns
            };
        }

        /// <summary>
        /// Returns every value row matching the filter. {"master_id": ["42"]} gives the full row
        /// and column grid for entry 42, in server order, so callers that need grid order must sort
        /// by row and column themselves.
        /// </summary>
        public static ResponseList<ColumnsValue> GetValueByWhere(ushort lib, Dictionary<string, List<string>> where, string connectionString)
        {
            List<MySqlParameter> parameters = new List<MySqlParameter>();
            string sqlWhere = ConvertWhere(where, parameters);
            List<ColumnsValue> columnsValuesList = new List<ColumnsValue>();

            using (MySqlConnection conn = new MySqlConnection(connectionString))
            {
                conn.Open();
                // The query reads from lib_N_value, with the singular suffix.
                using (MySqlCommand command = new MySqlCommand("SELECT * FROM `" + PrefixLib + lib + SuffixValue + "`" + sqlWhere, conn))
                {
                    command.Parameters.AddRange(parameters.ToArray());

                    try
                    {
                        using (MySqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    // This mapping must stay in step with GetValueByMasterID
                                    // whenever lib_N_value gains or changes columns.
                                    columnsValuesList.Add(new ColumnsValue
                                    {
                                        lib = lib,
                                        id = reader.GetUInt32(reader.GetOrdinal("id")),
                                        master_id = reader.GetUInt32(reader.GetOrdinal("master_id")),
                                        row = reader.GetUInt16(reader.GetOrdinal("row")),
                                        column = reader.GetByte(reader.GetOrdinal("column")),
                                        field = reader.IsDBNull(reader.GetOrdinal("field")) ? "" : reader.GetString(reader.GetOrdinal("field")),
                                        type = reader.IsDBNull(reader.GetOrdinal("type")) ? "" : reader.GetString(reader.GetOrdinal("type")),
                                        value_1 = reader.IsDBNull(reader.GetOrdinal("value_1")) ? null : reader.GetDouble(reader.GetOrdinal("value_1")),
                                        value_2 = reader.IsDBNull(reader.GetOrdinal("value_2")) ? null : reader.GetDouble(reader.GetOrdinal("value_2")),
                                        value_3 = reader.IsDBNull(reader.GetOrdinal("value_3")) ? null : reader.GetDouble(reader.GetOrdinal("value_3")),
                                        value_4 = reader.IsDBNull(reader.GetOrdinal("value_4")) ? null : reader.GetDouble(reader.GetOrdinal("value_4")),
                                        lib_1 = reader.IsDBNull(reader.GetOrdinal("lib_1")) ? null : reader.GetUInt16(reader.GetOrdinal("lib_1")),
                                        id_1 = reader.IsDBNull(reader.GetOrdinal("id_1")) ? null : reader.GetUInt32(reader.GetOrdinal("id_1")),
                                        lib_2 = reader.IsDBNull(reader.GetOrdinal("lib_2")) ? null : reader.GetUInt16(reader.GetOrdinal("lib_2")),
                                        id_2 = reader.IsDBNull(reader.GetOrdinal("id_2")) ? null : reader.GetUInt32(reader.GetOrdinal("id_2"))
                                    });
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Rows read before a failure are not returned.
                        return new ResponseList<ColumnsValue>
                        {
                            Alert = Alert.InternalServerError(ex.Message)
                        };
                    }
                }
            }

            // An empty list with an OK alert means no value row matched the filter.
            return new ResponseList<ColumnsValue>
            {
                Alert = Alert.OK(),
                Result = columnsValuesList
            };
        }
    }
}
