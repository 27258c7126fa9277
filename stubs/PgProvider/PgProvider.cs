// Stand-in fuer den EF4-Provider von SQL Server (System.Data.SqlClient), der die Befehle des Modells
// auf PostgreSQL (Npgsql) ausfuehrt. Typsystem und Manifest bleiben die von SQL Server (Token "2008"),
// uebersetzt wird nur, was die Manager schicken: Abfragen und Einfuegen.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Common.CommandTrees;
using System.Data.Metadata.Edm;
using System.Data.SqlClient;
using System.Linq;
using Npgsql;

namespace PgProvider
{
    public sealed class PgFactory : DbProviderFactory, IServiceProvider
    {
        public static readonly PgFactory Instance = new PgFactory();

        static PgFactory()
        {
            // Mono wirft ResourceResolve fuer die Ressourcen, die seinem System.Data.Entity fehlen
            AppDomain.CurrentDomain.ResourceResolve += (s, e) =>
                e.Name.StartsWith("System.Data.Resources.") ? typeof(PgFactory).Assembly : null;
        }

        public override DbConnection CreateConnection()
        {
            return new NpgsqlConnection();
        }

        public object GetService(Type serviceType)
        {
            return serviceType == typeof(DbProviderServices) ? PgServices.Instance : null;
        }
    }

    public sealed class PgServices : DbProviderServices
    {
        public static readonly PgServices Instance = new PgServices();

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            // The manifest token is fixed at "2008" in this stub, whereas the SQL Server provider
            // opens the connection and derives the token from the server's version.
            return "2008";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return SqlProviderServices.SingletonInstance.GetProviderManifest(manifestToken);
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var befehl = new NpgsqlCommand();
            befehl.CommandText = new SqlText(befehl).Erzeugen(commandTree);
            foreach (var p in commandTree.Parameters) befehl.Parameters.Add(new NpgsqlParameter { ParameterName = p.Key });
            return CreateCommandDefinition(befehl);
        }
    }

    /// <summary>
    /// Jeder relationale Knoten wird ein eigenes SELECT mit dem Namen seiner Bindung; ein Join
    /// waehlt die Blattspalten beider Seiten als "seite_blatt", also liest var.a.b.col "var"."a_b_col".
    /// Konstanten werden Parameter.
    /// </summary>
    internal class SqlText
    {
        private readonly NpgsqlCommand befehl;

        internal SqlText(NpgsqlCommand befehl)
        {
            this.befehl = befehl;
        }

        internal string Erzeugen(DbCommandTree baum)
        {
            var abfrage = baum as DbQueryCommandTree;
            if (abfrage != null) return Sql(abfrage.Query);
            var einfuegen = baum as DbInsertCommandTree;
            // Only query and insert trees are translated in this stub. Update, delete and function
            // command trees throw NotSupportedException, while the SQL Server provider translates
            // them.
            if (einfuegen == null) throw new NotSupportedException(baum.GetType().Name);
            var klauseln = einfuegen.SetClauses.Cast<DbSetClause>();
            string sql = "INSERT INTO " + Tabelle(einfuegen.Target.Expression) + " AS " + Name(einfuegen.Target.VariableName)
                + " (" + string.Join(", ", klauseln.Select(k => Name(((DbPropertyExpression)k.Property).Property.Name)))
                + ") VALUES (" + string.Join(", ", klauseln.Select(k => Sql(k.Value))) + ")";
            return einfuegen.Returning == null ? sql : sql + " RETURNING " + Spalten(einfuegen.Returning);
        }

        private string Sql(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Scan:
                    return "SELECT * FROM " + Tabelle(e);
                case DbExpressionKind.Filter:
                    var filter = (DbFilterExpression)e;
                    return "SELECT * FROM " + Von(filter.Input) + " WHERE " + Sql(filter.Predicate);
                case DbExpressionKind.Project:
                    var projekt = (DbProjectExpression)e;
                    return "SELECT " + Spalten(projekt.Projection) + " FROM " + Von(projekt.Input);
                case DbExpressionKind.Sort:
                    var sort = (DbSortExpression)e;
                    return "SELECT * FROM " + Von(sort.Input) + " ORDER BY "
                        + string.Join(", ", sort.SortOrder.Select(k => Sql(k.Expression) + (k.Ascending ? " NULLS FIRST" : " DESC NULLS LAST")));
                case DbExpressionKind.Limit:
                    var limit = (DbLimitExpression)e;
                    return Sql(limit.Argument) + " LIMIT " + Sql(limit.Limit);
                case DbExpressionKind.InnerJoin:
                case DbExpressionKind.LeftOuterJoin:
                    var join = (DbJoinExpression)e;
                    var seiten = new[] { join.Left, join.Right };
                    return "SELECT " + string.Join(", ", seiten.SelectMany(b => Blaetter(b.VariableType)
                            .Select(c => Name(b.VariableName) + "." + Name(c) + " AS " + Name(b.VariableName + "_" + c))))
                        + " FROM " + Von(join.Left) + (e.ExpressionKind == DbExpressionKind.InnerJoin ? " INNER" : " LEFT OUTER")
                        + " JOIN " + Von(join.Right) + " ON " + Sql(join.JoinCondition);
                case DbExpressionKind.Property:
                    var namen = new List<string>();
                    for (; e.ExpressionKind == DbExpressionKind.Property; e = ((DbPropertyExpression)e).Instance)
                        namen.Insert(0, ((DbPropertyExpression)e).Property.Name);
                    return Name(((DbVariableReferenceExpression)e).VariableName) + "." + Name(string.Join("_", namen));
                case DbExpressionKind.Equals:
                    var vergleich = (DbComparisonExpression)e;
                    return "(" + Sql(vergleich.Left) + " = " + Sql(vergleich.Right) + ")";
                case DbExpressionKind.ParameterReference:
                    return "@" + ((DbParameterReferenceExpression)e).ParameterName;
                case DbExpressionKind.Constant:
                    return "@" + befehl.Parameters.AddWithValue("c" + befehl.Parameters.Count, ((DbConstantExpression)e).Value).ParameterName;
                case DbExpressionKind.Null:
                    return "NULL";
                case DbExpressionKind.IsNull:
                    return "(" + Sql(((DbIsNullExpression)e).Argument) + " IS NULL)";
                case DbExpressionKind.Case:
                    var fall = (DbCaseExpression)e;
                    return "CASE" + string.Concat(fall.When.Select((w, i) => " WHEN " + Sql(w) + " THEN " + Sql(fall.Then[i])))
                        + " ELSE " + Sql(fall.Else) + " END";
                case DbExpressionKind.Function:
                    var funktion = (DbFunctionExpression)e;
                    // Of the canonical functions only Edm.ToLower is translated in this stub. The
                    // SQL Server provider maps many more, such as string, date and math functions.
                    if (funktion.Function.FullName != "Edm.ToLower") throw new NotSupportedException(funktion.Function.FullName);
                    return "LOWER(" + Sql(funktion.Arguments[0]) + ")";
            }
            // Every expression kind not listed above throws in this stub, including comparisons
            // other than equality, And, Or, Like and arithmetic, all of which the SQL Server
            // provider translates.
            throw new NotSupportedException(e.ExpressionKind.ToString());
        }

        private string Von(DbExpressionBinding bindung)
        {
            return "(" + Sql(bindung.Expression) + ") AS " + Name(bindung.VariableName);
        }

        private string Spalten(DbExpression zeile)
        {
            var spalten = ((RowType)zeile.ResultType.EdmType).Properties;
            return string.Join(", ", ((DbNewInstanceExpression)zeile).Arguments.Select((a, i) => Sql(a) + " AS " + Name(spalten[i].Name)));
        }

        private static string Tabelle(DbExpression scan)
        {
            var menge = ((DbScanExpression)scan).Target;
            return Name((string)menge.MetadataProperties["Schema"].Value) + "." + Name(menge.Name);
        }

        private static IEnumerable<string> Blaetter(TypeUsage typ)
        {
            var struktur = typ.EdmType as StructuralType;
            if (struktur == null) return new[] { "" };
            return struktur.Members.OfType<EdmProperty>().SelectMany(m => Blaetter(m.TypeUsage).Select(b => b == "" ? m.Name : m.Name + "_" + b));
        }

        private static string Name(string name)
        {
            return "\"" + name + "\"";
        }
    }
}
