// Stand-in for the Supabase table client: builds SQL from a model's attributes (table = model class
// name, columns = attribute names), sends every value as a parameter and reads the rows back.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;
using Npgsql;
using Supabase.Postgrest.Attributes;
using Supabase.Postgrest.Models;

namespace Supabase.Postgrest.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnAttribute : Attribute
    {
        public ColumnAttribute(string columnName)
        {
            ColumnName = columnName;
        }

        public string ColumnName { get; }
    }

    /// <summary>
    /// When shouldInsert is false, Insert leaves the column out so that the database assigns it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeyAttribute : ColumnAttribute
    {
        public PrimaryKeyAttribute(string columnName, bool shouldInsert) : base(columnName)
        {
            ShouldInsert = shouldInsert;
        }

        public bool ShouldInsert { get; }
    }
}

namespace Supabase.Postgrest.Models
{
    public abstract class BaseModel
    {
    }
}

namespace Supabase.Postgrest
{
    public static class Constants
    {
        public enum Operator
        {
            Equals
        }
    }

    public class ModeledResponse<T>
    {
        public ModeledResponse(List<T> models)
        {
            Models = models;
        }

        public List<T> Models { get; }
    }

    public class Table<T> where T : BaseModel, new()
    {
        private static readonly PropertyInfo[] Columns =
            typeof(T).GetProperties().Where(p => p.GetCustomAttribute<ColumnAttribute>() != null).ToArray();
        private static readonly MethodInfo GetFieldValue = typeof(DbDataReader).GetMethod(nameof(DbDataReader.GetFieldValue));
        /// <summary>
        /// The table is named after the model class here. The library takes the name from the
        /// model's Table attribute instead.
        /// </summary>
        private static readonly string TableName = Quote(typeof(T).Name);

        private readonly string _connectionString;
        private readonly List<(string Column, object Value)> _filters = new List<(string, object)>();
        private readonly List<(string Column, object Value)> _sets = new List<(string, object)>();

        public Table(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Equals, the only operator there is, becomes "=".
        /// </summary>
        public Table<T> Filter(string columnName, Constants.Operator op, object criterion)
        {
            // The operator argument is ignored and every filter becomes an equality. In the
            // library the operator chooses the PostgREST comparison.
            _filters.Add((columnName, criterion));
            return this;
        }

        /// <summary>
        /// Takes a comparison of one model property with a value, such as x => x.Id == id.
        /// </summary>
        public Table<T> Where(Expression<Func<T, bool>> predicate)
        {
            // Only a single comparison of one property with a value is read, and it is stored as
            // an equality whatever its operator. The library's Where also handles other
            // comparisons and combinations with && and ||.
            var equal = (BinaryExpression)predicate.Body;
            _filters.Add((ColumnOf(equal.Left), Expression.Lambda(equal.Right).Compile().DynamicInvoke()));
            return this;
        }

        public Table<T> Set(Expression<Func<T, object>> keySelector, object value)
        {
            _sets.Add((ColumnOf(keySelector.Body), value));
            return this;
        }

        public Task<ModeledResponse<T>> Get()
        {
            var parameters = new List<object>();
            // The library sends these queries as HTTP requests to PostgREST. This stub runs SQL
            // through Npgsql on the connection string instead.
            return Run($"SELECT * FROM {TableName}{WhereClause(parameters)}", parameters);
        }

        public Task<ModeledResponse<T>> Update()
        {
            var parameters = new List<object>();
            var sets = string.Join(", ", _sets.Select(s => $"{Quote(s.Column)} = {Parameter(parameters, s.Value)}"));
            return Run($"UPDATE {TableName} SET {sets}{WhereClause(parameters)} RETURNING *", parameters);
        }

        public Task<ModeledResponse<T>> Insert(T model)
        {
            var parameters = new List<object>();
            var columns = Columns.Where(p => !(p.GetCustomAttribute<ColumnAttribute>() is PrimaryKeyAttribute { ShouldInsert: false })).ToList();
            var names = string.Join(", ", columns.Select(p => Quote(ColumnName(p))));
            var values = string.Join(", ", columns.Select(p => Parameter(parameters, p.GetValue(model))));
            return Run($"INSERT INTO {TableName} ({names}) VALUES ({values}) RETURNING *", parameters);
        }

        private string WhereClause(List<object> parameters)
        {
            if (_filters.Count == 0)
            {
                return "";
            }
            return " WHERE " + string.Join(" AND ", _filters.Select(f => $"{Quote(f.Column)} = {Parameter(parameters, f.Value)}"));
        }

        private async Task<ModeledResponse<T>> Run(string sql, List<object> parameters)
        {
            await using var connection = new NpgsqlConnection(_connectionString);
            await connection.OpenAsync();
            await using var command = new NpgsqlCommand(sql, connection);
            foreach (var value in parameters)
            {
                command.Parameters.Add(new NpgsqlParameter { Value = value ?? DBNull.Value });
            }
            await using var reader = await command.ExecuteReaderAsync();
            var models = new List<T>();
            while (await reader.ReadAsync())
            {
                var model = new T();
                foreach (var property in Columns)
                {
                    // Each value is read as its property's type: a date column into a DateTime, say.
                    var ordinal = reader.GetOrdinal(ColumnName(property));
                    if (!reader.IsDBNull(ordinal))
                    {
                        property.SetValue(model, GetFieldValue.MakeGenericMethod(property.PropertyType).Invoke(reader, new object[] { ordinal }));
                    }
                }
                models.Add(model);
            }
            return new ModeledResponse<T>(models);
        }

        private static string Parameter(List<object> parameters, object value)
        {
            parameters.Add(value);
            return "$" + parameters.Count;
        }

        private static string ColumnOf(Expression member)
        {
            if (member is UnaryExpression conversion)
            {
                member = conversion.Operand;
            }
            return ColumnName((PropertyInfo)((MemberExpression)member).Member);
        }

        private static string ColumnName(PropertyInfo property)
        {
            return property.GetCustomAttribute<ColumnAttribute>().ColumnName;
        }

        private static string Quote(string name)
        {
            return "\"" + name + "\"";
        }
    }
}
