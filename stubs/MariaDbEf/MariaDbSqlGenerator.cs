// Stand-in for an EF6 MariaDB provider: writes MariaDB SQL for the command-tree nodes that the
// DAL's queries and its approval update produce. Every value goes in as a command parameter; any
// other node throws NotSupportedException naming it.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;
using MySqlConnector;

namespace MariaDbEf
{
    internal sealed class MariaDbSqlGenerator
    {
        private static readonly Dictionary<DbExpressionKind, string> Comparisons = new Dictionary<DbExpressionKind, string>
        {
            { DbExpressionKind.Equals, " = " }, { DbExpressionKind.NotEquals, " <> " },
            { DbExpressionKind.GreaterThan, " > " }, { DbExpressionKind.GreaterThanOrEquals, " >= " },
            { DbExpressionKind.LessThan, " < " }, { DbExpressionKind.LessThanOrEquals, " <= " },
        };

        private readonly MySqlCommand command;
        private int aliasCount;

        public MariaDbSqlGenerator(MySqlCommand command)
        {
            this.command = command;
        }

        public string Generate(DbCommandTree tree)
        {
            foreach (var parameter in tree.Parameters)
            {
                AddParameter(parameter.Key, parameter.Value, null);
            }
            var query = tree as DbQueryCommandTree;
            if (query != null)
            {
                return Sql(query.Query);
            }
            var update = tree as DbUpdateCommandTree;
            if (update == null || update.Returning != null)
            {
                // Insert, delete and function command trees throw here, while EF6's SqlClient
                // provider writes SQL for each, so a SaveChanges that adds or deletes an entity
                // fails under this stub.
                throw new NotSupportedException(update == null ? tree.GetType().Name : "DbUpdateCommandTree.Returning");
            }
            var sets = update.SetClauses.Cast<DbSetClause>().Select(c => Sql(c.Property) + " = " + Sql(c.Value));
            return "UPDATE " + From(update.Target) + " SET " + string.Join(", ", sets)
                + (update.Predicate == null ? "" : " WHERE " + Sql(update.Predicate));
        }

        private string Sql(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Scan:
                    return "SELECT * FROM " + Table((DbScanExpression)e);
                case DbExpressionKind.Filter:
                    var filter = (DbFilterExpression)e;
                    return "SELECT * FROM " + From(filter.Input) + " WHERE " + Sql(filter.Predicate);
                case DbExpressionKind.Project:
                    var project = (DbProjectExpression)e;
                    return "SELECT " + Columns(project.Projection) + " FROM " + From(project.Input);
                case DbExpressionKind.Limit:
                    var limit = (DbLimitExpression)e;
                    return "SELECT * FROM " + From(limit.Argument, "Limited" + ++aliasCount) + " LIMIT " + Sql(limit.Limit);
                case DbExpressionKind.GroupBy:
                    return GroupBy((DbGroupByExpression)e);
                case DbExpressionKind.Property:
                    var property = (DbPropertyExpression)e;
                    var variable = property.Instance as DbVariableReferenceExpression;
                    if (variable == null)
                    {
                        throw new NotSupportedException("Property of " + property.Instance.ExpressionKind);
                    }
                    return Quote(variable.VariableName) + "." + Quote(property.Property.Name);
                case DbExpressionKind.And:
                    var and = (DbAndExpression)e;
                    return "(" + Sql(and.Left) + " AND " + Sql(and.Right) + ")";
                case DbExpressionKind.Or:
                    var or = (DbOrExpression)e;
                    return "(" + Sql(or.Left) + " OR " + Sql(or.Right) + ")";
                case DbExpressionKind.Not:
                    return "(NOT " + Sql(((DbNotExpression)e).Argument) + ")";
                case DbExpressionKind.IsNull:
                    return "(" + Sql(((DbIsNullExpression)e).Argument) + " IS NULL)";
                case DbExpressionKind.Null:
                    return "NULL";
                case DbExpressionKind.Constant:
                    return "@" + AddParameter("c" + command.Parameters.Count, e.ResultType, ((DbConstantExpression)e).Value);
                case DbExpressionKind.ParameterReference:
                    return "@" + ((DbParameterReferenceExpression)e).ParameterName;
            }
            string comparison;
            if (Comparisons.TryGetValue(e.ExpressionKind, out comparison))
            {
                var binary = (DbBinaryExpression)e;
                return "(" + Sql(binary.Left) + comparison + Sql(binary.Right) + ")";
            }
            // Sort, Join, CrossApply, Function and other node kinds fall through to this throw,
            // where the SqlClient provider writes SQL for them, so queries using OrderBy, joins or
            // database functions fail here.
            throw new NotSupportedException("Command-tree node " + e.ExpressionKind);
        }

        private string GroupBy(DbGroupByExpression groupBy)
        {
            var names = ((RowType)((CollectionType)groupBy.ResultType.EdmType).TypeUsage.EdmType).Properties.Select(p => p.Name).ToList();
            var columns = groupBy.Keys.Select(Sql).ToList();
            foreach (var aggregate in groupBy.Aggregates)
            {
                var function = aggregate as DbFunctionAggregate;
                // Only Count and BigCount become SQL, both as COUNT; any other aggregate throws,
                // unlike the SqlClient provider.
                if (function == null || (function.Function.Name != "Count" && function.Function.Name != "BigCount"))
                {
                    throw new NotSupportedException("Aggregate " + (function == null ? aggregate.GetType().Name : function.Function.Name));
                }
                columns.Add("COUNT(" + (function.Distinct ? "DISTINCT " : "") + Sql(function.Arguments[0]) + ")");
            }
            var keys = string.Join(", ", columns.Take(groupBy.Keys.Count));
            return "SELECT " + string.Join(", ", columns.Select((c, i) => c + " AS " + Quote(names[i])))
                + " FROM " + From(groupBy.Input.Expression, groupBy.Input.VariableName)
                + (keys.Length == 0 ? "" : " GROUP BY " + keys);
        }

        private string Columns(DbExpression projection)
        {
            var row = projection as DbNewInstanceExpression;
            var rowType = projection.ResultType.EdmType as RowType;
            if (row == null || rowType == null)
            {
                throw new NotSupportedException("Projection " + projection.ExpressionKind);
            }
            return string.Join(", ", row.Arguments.Select((a, i) => Sql(a) + " AS " + Quote(rowType.Properties[i].Name)));
        }

        private string From(DbExpressionBinding binding)
        {
            return From(binding.Expression, binding.VariableName);
        }

        private string From(DbExpression input, string alias)
        {
            var scan = input as DbScanExpression;
            return (scan != null ? Table(scan) : "(" + Sql(input) + ")") + " AS " + Quote(alias);
        }

        private static string Table(DbScanExpression scan)
        {
            return Quote(scan.Target.Table ?? scan.Target.Name);
        }

        private static string Quote(string name)
        {
            return "`" + name.Replace("`", "``") + "`";
        }

        private string AddParameter(string name, TypeUsage type, object value)
        {
            var parameter = new MySqlParameter { ParameterName = name, Value = value ?? DBNull.Value };
            var primitive = type.EdmType as PrimitiveType;
            if (primitive != null)
            {
                parameter.DbType = DbTypeOf(primitive.PrimitiveTypeKind);
            }
            command.Parameters.Add(parameter);
            return name;
        }

        private static DbType DbTypeOf(PrimitiveTypeKind kind)
        {
            switch (kind)
            {
                case PrimitiveTypeKind.Boolean: return DbType.Boolean;
                case PrimitiveTypeKind.Int32: return DbType.Int32;
                case PrimitiveTypeKind.Int64: return DbType.Int64;
                case PrimitiveTypeKind.DateTime: return DbType.DateTime;
                case PrimitiveTypeKind.String: return DbType.String;
            }
            // Decimal, Double, Guid, Byte, Binary and the other kinds throw, so a parameter or
            // constant of those types fails, where the SqlClient provider maps each to a DbType.
            throw new NotSupportedException("Parameter type " + kind);
        }
    }
}
