/*
 * Lenient conversion helpers that turn loosely typed values, such as database fields, into typed
 * results, returning a fallback instead of throwing. Most converters treat null and DBNull as
 * missing and swallow conversion errors, but the fallback differs per type, so callers must know
 * each sentinel. ToDateTime reads Persian calendar dates in several text layouts and relies on
 * ToString and ToInt32 internally. ToSqlString builds a quoted Unicode SQL literal.
 */
using System;
using System.Globalization;
using System.Security;
using System.Text.RegularExpressions;

namespace Welnofen.Wpf.Base
{
    public static class SM
    {
        /// <summary>
        /// Matches "on" and "Yes" exactly and case-sensitively after trimming; other input goes to
        /// Convert.ToBoolean, and anything it rejects, such as "no", yields false.
        /// </summary>
        public static bool ToBoolean(object value)
        {
            try
            {
                if (value == null || value == DBNull.Value)
                    return false;

                if (ToString(value) == "on" || ToString(value) == "Yes")
                    return true;

                return Convert.ToBoolean(value);
            }
            catch
            {
                return false;
            }
        }

        public static byte ToByte(object value)
        {
            try
            {
                if (value == null || value == DBNull.Value)
                    return 0;

                return Convert.ToByte(value);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Null gives 0 but a failed conversion gives -1, for example 40000, which overflows Int16.
        /// </summary>
        public static short ToInt16(object value)
        {
            try
            {
                if (value == null || value == DBNull.Value)
                    return 0;

                return Convert.ToInt16(value);
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Unlike ToInt16, null also yields -1, so a returned -1 may mean missing, bad or genuine
        /// input.
        /// </summary>
        public static int ToInt32(object value)
        {
            try
            {
                if (value == null || value == DBNull.Value)
                    return -1;

                return Convert.ToInt32(value);
            }
            catch
            {
                return -1;
            }
        }

        public static long ToInt64(object value)
        {
            try
            {
                if (value == null || value == DBNull.Value)
                    return -1;

                return Convert.ToInt64(value);
            }
            catch
            {
                return -1;
            }
        }

        public static decimal ToDecimal(object value)
        {
            try
            {
                if (value == null || value == DBNull.Value)
                    return 0;

                return Convert.ToDecimal(value);
            }
            catch
            {
                return 0;
            }
        }

        public static string ToString(object value)
        {
            try
            {
                if (value == null || value == DBNull.Value)
                    return string.Empty;

                return Convert.ToString(value).Trim();
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Strips commas before parsing, so "1,250.5" becomes 1250.5 under a culture using a dot as
        /// decimal separator; null input throws inside the try and returns 0.
        /// </summary>
        public static double ToDouble(string moneyStr)
        {
            try
            {
                return Convert.ToDouble(moneyStr.Replace(",", string.Empty));
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// TryParse leaves Guid.Empty when the trimmed text is not a GUID, so unparsable input
        /// returns Guid.Empty.
        /// </summary>
        public static Guid ToGuid(object value)
        {
            try
            {
                Guid id = Guid.Empty;
                Guid.TryParse(ToString(value), out id);
                return id;
            }
            catch
            {
                return Guid.Empty;
            }
        }
        /// <summary>
        /// Copies each character into a new SecureString; a null password is not caught and throws.
        /// </summary>
        public static SecureString ConvertToSecureString(string password)
        {
            var securePassword = new SecureString();

            foreach (char c in password)
                securePassword.AppendChar(c);

            return securePassword;
        }

        public static DateTime ToDateTime(object persianDate)
        {
            try
            {
                var result = DateTime.MinValue;

                if (ToString(persianDate) != string.Empty && persianDate != null && persianDate != DBNull.Value)
                {
                    var matchStr = ToString(persianDate);

                    // Eight digits in a row, e.g. 13990512, become 1399/05/12.
                    if (Regex.IsMatch(matchStr, @"\d{8}"))
                    {
                        matchStr = matchStr.Insert(4, "/").Insert(7, "/");
                    }
                    else if (Regex.IsMatch(matchStr, @"\d{6}"))
                    {
                        // Six digits, e.g. 990512, become 99/05/12 and then 1399/05/12.
                        matchStr = "13" + matchStr.Insert(2, "/").Insert(5, "/");
                    }

                    // Accepts slash, comma or hyphen separators; RightToLeft makes the last date
                    // in the text win.
                    var regex = new Regex(@"(?<YEAR>[\d]{4})[/,-](?<MONTH>[\d]{1,2})[/,-](?<DAY>[\d]{1,2})", RegexOptions.RightToLeft);

                    if (regex.IsMatch(matchStr))
                    {
                        var match = regex.Match(matchStr);
                        var persianCalendar = new PersianCalendar();

                        // Out-of-range parts, such as month 13, make PersianCalendar throw, which
                        // the catch turns into DateTime.MinValue, the same value returned when
                        // nothing matches.
                        result = persianCalendar.ToDateTime(ToInt32(match.Groups["YEAR"].Value),
                                                            ToInt32(match.Groups["MONTH"].Value),
                                                            ToInt32(match.Groups["DAY"].Value),
                                                            0, 0, 0, 0);
                    }
                }

                return result;
            }
            catch
            {
                return DateTime.MinValue;
            }
        }
        /// <summary>
        /// Doubles each single quote and wraps the text in N'...', so O'Brien becomes N'O''Brien';
        /// null becomes N''.
        /// </summary>
        public static string ToSqlString(object value)
        {
            return string.Format("N'{0}'", Convert.ToString(value).Replace("'", "''"));
        }
    }
}
