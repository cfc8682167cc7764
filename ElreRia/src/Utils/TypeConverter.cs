/*
 * Extension methods that convert any object to a requested type, falling back to a default instead
 * of throwing. ConvertTo tries an exact-type shortcut first, then rules for enums, bool, Guid and
 * WPF Color, then TypeDescriptor converters or Convert.ChangeType. IsNumeric and ConvertTo call
 * each other for numeric and text checks.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;

namespace ElreRia.Utils
{
    /// <summary>
    /// Some basic/chached syntax sugar for converting an object to a destinect type.
    /// </summary>
    public static class TypeConverter
    {
        /// <summary>
        /// Every failure inside the try is swallowed, so null, DBNull, blank or unparseable input
        /// gives default(T). For example, "abc".ConvertTo&lt;int&gt;() gives 0, and converting to
        /// Guid from anything other than a Guid or a string gives Guid.Empty.
        /// </summary>
        public static T ConvertTo<T>(this object value)
        {
            // always check to see if the value is the requested primitive type.
            if (value != null && typeof(T) == value.GetType())
            {
                return (T) value;
            }
            // assign default value if not assigned.
            object result;
            if (typeof(T) == typeof(bool))
            {
                result = false;
            }
            else
            {
                result = default(T);
            }
            if (value == null)
            {
                return (T) result;
            }
            try
            {
                var underlyingType = Nullable.GetUnderlyingType(typeof(T));
                if (typeof(T).IsEnum)
                {
                    // The enum text comes from a recursive ConvertTo<string>, and Enum.Parse
                    // accepts either a case-sensitive member name or a numeric string.
                    var literal = value.ConvertTo<string>();
                    if (!string.IsNullOrWhiteSpace(literal))
                    {
                        result = (T) Enum.Parse(typeof(T), literal);
                    }
                }
                else if (underlyingType != null && underlyingType.IsEnum)
                {
                    var literal = value.ConvertTo<string>();
                    if (!string.IsNullOrWhiteSpace(literal))
                    {
                        result = (T) Enum.Parse(underlyingType, literal);
                    }
                }
                else if (typeof(T) == typeof(bool))
                {
                    if (value is bool)
                    {
                        result = value;
                    }
                    else if (value.IsNumeric())
                    {
                        // IsNumeric is checked before the string test, so "0" or "1" is read as a
                        // number. Other strings are true only for a case-insensitive "true".
                        result = value.ConvertTo<long>() != 0;
                    }
                    else if (value is string)
                    {
                        result = (value as string).ToLower() == "true";
                    }
                }
                else if (typeof(T) == typeof(Guid))
                {
                    result = Guid.Parse((string) value);
                }
                else if (typeof(T) == typeof(Color))
                {
                    // An int is reinterpreted bit for bit as a uint. For example, 0x80FF0000 gives
                    // alpha 0x80 and red 0xFF, while 0x00FF00 is not above 0x1000000 and becomes
                    // opaque green through FromRgb.
                    var argb = value is int ? unchecked((uint) (int) value) : value.ConvertTo<uint>();
                    var b = (byte) (argb & 0xFF);
                    var g = (byte) ((argb >> 8) & 0xFF);
                    var r = (byte) ((argb >> 16) & 0xFF);
                    if (argb > 0x1000000)
                    {
                        var a = (byte) ((argb >> 24) & 0xFF);
                        result = Color.FromArgb(a, r, g, b);
                    }
                    else
                    {
                        result = Color.FromRgb(r, g, b);
                    }
                }
                else if (!(value is DBNull) && value is IConvertible)
                {
                    if (value is string)
                    {
                        if (!string.IsNullOrWhiteSpace(value as string))
                        {
                            var typeConverter = TypeDescriptor.GetConverter(underlyingType ?? typeof(T));
                            // Reached only for bool?, since plain bool is handled earlier. The
                            // text is normalised to "true" or "false" before the BooleanConverter
                            // sees it.
                            if ((underlyingType ?? typeof(T)) == typeof(bool))
                            {
                                if (value.IsNumeric())
                                {
                                    result = (T) typeConverter.ConvertFrom(value.ConvertTo<long>() == 0 ? "false" : "true");
                                }
                                else
                                {
                                    result = (T) typeConverter.ConvertFrom(
                                        (value as string).ToLower() == "true" ? "true" : "false"
                                        );
                                }
                            }
                            else
                            {
                                result = (T) typeConverter.ConvertFrom(value);
                            }
                        }
                    }
                    else
                    {
                        var typeConverter = TypeDescriptor.GetConverter(underlyingType ?? typeof(T));
                        // Uses the TypeDescriptor converter when it accepts the source type, and
                        // otherwise Convert.ChangeType.
                        if (typeConverter.CanConvertFrom(value.GetType()))
                        {
                            result = (T) typeConverter.ConvertFrom(value);
                        }
                        else
                        {
                            result = (T) Convert.ChangeType(value, underlyingType ?? typeof(T));
                        }
                    }
                }
            }
            catch
            {
                // the value was offically not converted.
            }
            return (T) result;
        }

        /// <summary>
        /// Primitive numbers other than bool and char, plus decimal, are accepted directly.
        /// Everything else is judged by double.TryParse on its ConvertTo&lt;string&gt; text. As a
        /// result, '7' is numeric but 'x' is not, and objects that are not IConvertible get null
        /// text and are rejected.
        /// </summary>
        public static bool IsNumeric(this object value)
        {
            if (value == null || value is DateTime)
            {
                return false;
            }
            if (value.GetType().IsPrimitive && !(value is bool) && !(value is char) || value is decimal)
            {
                return true;
            }
            double d;
            return double.TryParse(value.ConvertTo<string>(), out d);
        }
    }
}
