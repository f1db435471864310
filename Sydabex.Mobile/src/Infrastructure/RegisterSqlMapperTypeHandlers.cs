/*
 * Configures Dapper's process-wide SqlMapper so that values crossing the database boundary convert
 * between their stored form and the app's CLR types. Init scans every type in the assemblies from
 * AssemblyHelper.GetAssemblies and registers a closed EnumTypeHandler for each enum, which reads
 * enums from their stored member names. It then removes Dapper's built-in maps for several numeric
 * types and registers this file's handlers for long, int, decimal, Guid and nullable double.
 * Because this state is global, queries run before Init do not use these handlers.
 */
using System;
using System.Data;
using System.Linq;

using Dapper;


namespace Sydabex.Mobile.Infrastructure
{
internal static class RegisterSqlMapperTypeHandlers
{
    public static void Init()
    {

        var enumTypes = AssemblyHelper.GetAssemblies()
            .SelectMany(item => item.GetTypes())
            .Where(x => x.IsEnum)
            .ToList();

        foreach (var enumType in enumTypes)
        {
            // The enum type is known only at runtime, so the generic handler is closed with
            // MakeGenericType, created with Activator and cast to the non-generic interface that
            // AddTypeHandler(Type, handler) accepts.
            var typeHandler = Activator.CreateInstance(typeof(EnumTypeHandler<>).MakeGenericType(enumType));
            SqlMapper.AddTypeHandler(enumType, (SqlMapper.ITypeHandler) typeHandler);
        }

        // The built-in maps for these types are dropped so that the handlers registered below can
        // take over reading and writing them.
        SqlMapper.RemoveTypeMap(typeof(int));
        SqlMapper.RemoveTypeMap(typeof(int?));

        SqlMapper.RemoveTypeMap(typeof(long));
        SqlMapper.RemoveTypeMap(typeof(long?));
        SqlMapper.RemoveTypeMap(typeof(ulong?));
        SqlMapper.RemoveTypeMap(typeof(ulong));
        SqlMapper.RemoveTypeMap(typeof(double));
        SqlMapper.RemoveTypeMap(typeof(ulong));
        SqlMapper.RemoveTypeMap(typeof(ulong?));
        SqlMapper.RemoveTypeMap(typeof(long?));
        SqlMapper.RemoveTypeMap(typeof(long));


        SqlMapper.AddTypeHandlerImpl(typeof(long), new Int64Handler(), true);
        SqlMapper.AddTypeHandlerImpl(typeof(int), new Int32Handler(), true);
        SqlMapper.AddTypeHandlerImpl(typeof(decimal), new DecimalHandler(), true);
        SqlMapper.AddTypeHandlerImpl(typeof(Guid), new GuidHandler(), true);
        SqlMapper.AddTypeHandler(new NullableDoubleHandler());
    }
}

    /// <summary>
    /// Reads an enum from a text column holding a member name, so "Active" becomes T.Active. Null
    /// or DBNull yields default(T), the enum's zero value.
    /// </summary>
    public class EnumTypeHandler<T> : SqlMapper.TypeHandler<T>
    {
        public override T Parse(object value)
        {
            if (value == null || value is DBNull)
                return default(T);

            return (T) Enum.Parse(typeof(T), (string) value);
        }

        public override void SetValue(IDbDataParameter parameter, T value)
        {
            // Marks the parameter as a string type to match the text form that Parse reads.
            parameter.DbType = DbType.String;
            parameter.Value = value;
        }
    }

        /// <summary>
        /// Parse returns int 0 for a zero value. Otherwise it converts by destination type: int and
        /// int? go through text parsing, so 42L becomes 42, and text that fails to parse gives 0. A
        /// decimal destination also goes through text parsing, and any other destination gets the
        /// value unchanged.
        /// </summary>
        internal class Int32Handler : SqlMapper.ITypeHandler
        {

            public object Parse(Type destinationType, object value)
            {
                if ((long) value == 0)
                    return 0;

                if (destinationType == typeof(int))
                {
                    int.TryParse(value.ToString(), out int num);
                    return num;
                }

                if (destinationType == typeof(int?))
                {
                    int.TryParse(value?.ToString(), out int num);
                    return num;
                }

                if (destinationType == typeof(decimal))
                {
                    decimal.TryParse(value.ToString(), out decimal num);
                    return num;
                }


                return value;
            }

            public void SetValue(IDbDataParameter parameter, object value)
            {
                // Null is written as DBNull; unparsable input is written as 0.
                parameter.Value = value == null || value is DBNull ? DBNull.Value : (object) (int.TryParse(value.ToString(), out int num) ? num : 0);
            }

        }

        /// <summary>
        /// Works like the int handler with long, long? and double destinations. For example, 7L
        /// read into a double becomes 7.0, and the int? case's plain-number return applies to long?
        /// as well.
        /// </summary>
        internal class Int64Handler : SqlMapper.ITypeHandler
        {

            public object Parse(System.Type destinationType, object value)
            {
                if ((long) value == 0)
                    return 0L;

                if (destinationType == typeof(long))
                {
                    long.TryParse(value.ToString(), out long num);
                    return num;
                }

                if (destinationType == typeof(long?))
                {
                    long.TryParse(value?.ToString(), out long num);
                    return num;
                }

                if (destinationType == typeof(double))
                {
                    double.TryParse(value.ToString(), out double num);
                    return num;
                }


                return value;
            }

            public void SetValue(IDbDataParameter parameter, object value)
            {
                // Null is written as DBNull; non-numeric input is written as 0, for example "abc" becomes 0.
                parameter.Value = value == null || value is DBNull ? DBNull.Value : (object) (long.TryParse(value.ToString(), out long num) ? num : 0);
            }

        }

        /// <summary>
        /// Zero is detected in both number styles because decimal.TryParse rejects exponents while
        /// double.TryParse accepts them, so "0.00" is caught by the first check and "0E0" by the
        /// second. Non-zero text is parsed as decimal for decimal and decimal? destinations, with 0
        /// when parsing fails.
        /// </summary>
        internal class DecimalHandler : SqlMapper.ITypeHandler
        {

            public object Parse(Type destinationType, object value)
            {
                if (decimal.TryParse(value.ToString(), out decimal num) && num == decimal.Zero)
                    return decimal.Zero;

                if (double.TryParse(value.ToString(), out double num2) && num2 == 0)
                    return decimal.Zero;

                if (destinationType == typeof(decimal))
                {
                    decimal.TryParse(value.ToString(), out decimal num3);
                    return num3;
                }

                if (destinationType == typeof(decimal?))
                {
                    decimal.TryParse(value.ToString(), out decimal num3);
                    return num3;
                }


                return value;
            }

            public void SetValue(IDbDataParameter parameter, object value)
            {
                // Decimals are written as double, so 1.5m is sent as 1.5d. Null becomes DBNull,
                // and text that does not parse is written as 0.
                parameter.Value = value == null || value is DBNull ? DBNull.Value : (object) (double.TryParse(value.ToString(), out double num) ? num : 0);
            }

        }

        /// <summary>
        /// Stores a Guid as its 16-byte ToByteArray form. Parse rebuilds it with the Guid(byte[])
        /// constructor, which reverses that byte order, so a value round-trips unchanged.
        /// </summary>
        internal class GuidHandler : SqlMapper.ITypeHandler
        {

            public object Parse(Type destinationType, object value)
            {
                var retval = new Guid((byte[]) value);
                return retval;
            }

            public void SetValue(IDbDataParameter parameter, object value)
            {
                var valueBytes = ((Guid) value).ToByteArray();
                parameter.Value = valueBytes;
            }
        }

        /// <summary>
        /// https://github.com/StackExchange/dapper-dot-net/blob/master/Dapper/SqlMapper.cs
        /// </summary>
        public class NullableDoubleHandler : SqlMapper.TypeHandler<double?>
        {
            public static readonly NullableDoubleHandler Default = new NullableDoubleHandler();

            public override void SetValue(IDbDataParameter parameter, double? value)
            {
                if (value.HasValue)
                    parameter.Value = value.Value;
                else
                    parameter.Value = DBNull.Value;
            }

            public override double? Parse(object value)
            {
                if (value == null || value is DBNull)
                    return null;

                return Convert.ToDouble(value);
            }
        }
}
