/*
 * Builds SQL WHERE fragments from a small filter syntax, turns column numbers into
 * spreadsheet-style letters, totals a numeric column across data rows, and opens a document in
 * Word for reading. GetFilter tests the filter against one syntax after another in a fixed order
 * and returns the first match. It calls itself for each piece of a ^ or | list, uses Quote to
 * double single quotes in literal values, and uses IsTodayExpression to decide whether @TODAY text
 * may be emitted unquoted. Non-empty fragments start with " and " so callers can append them to an
 * existing condition.
 */
using System;
using System.Data;
using Microsoft.Office;
using Microsoft.Office.Interop.Word;

namespace Common
{
    public class Common
    {
        /// <summary>
        /// Get Where String
        /// </summary>
        /// <param name="FieldName">Field Name</param>
        /// <param name="Filter">Filter Condition</param>
        /// <returns>Filter String</returns>
        public static string GetFilter(string FieldName, string Filter)
        {
            // An empty filter adds no condition; a null filter throws at the Contains call below.
            if (Filter == string.Empty) return string.Empty;
            // Only a filter that IsTodayExpression accepts is emitted as raw SQL; any other @TODAY
            // text falls through as ordinary quoted text, so "=@TODAY" becomes " and F = '=@TODAY'
            // ".
            if (Filter.Contains("@TODAY") && IsTodayExpression(Filter))
            {
                // Example: ">=@TODAY-7" becomes " and F >= getdate()-7 ", unquoted so the server
                // evaluates the date arithmetic; ">=" and "<=" are tested before ">" and "<" so
                // they are not misread.
                Filter = Filter.Replace("@TODAY", "getdate()");
                if (Filter.StartsWith(">="))
                {
                    string ls_Filter = " and " + FieldName + " >= " + Filter.Substring(2, Filter.Length - 2) + " ";
                    return ls_Filter;
                }
                else if (Filter.StartsWith("<="))
                {
                    string ls_Filter = " and " + FieldName + " <= " + Filter.Substring(2, Filter.Length - 2) + " ";
                    return ls_Filter;
                }
                else if (Filter.StartsWith(">"))
                {
                    string ls_Filter = " and " + FieldName + " > " + Filter.Substring(1, Filter.Length - 1) + " ";
                    return ls_Filter;
                }
                else if (Filter.StartsWith("<"))
                {
                    string ls_Filter = " and " + FieldName + " < " + Filter.Substring(1, Filter.Length - 1) + " ";
                    return ls_Filter;
                }
                else return " and " + FieldName + " = " + Filter + " ";

            }

            // A bare "=" or "<>" matches or excludes the empty string.
            if (Filter == "=") return " and " + FieldName + " = '' ";
            if (Filter == "<>") return " and " + FieldName + " != '' ";

            if (Filter.Contains(".."))
            {
                // "A..M" gives " and F >= 'A' and F <= 'M' "; "..M" or "A..B..C" do not split into
                // two parts and fall through. Because this test runs before ^ and |, "1..5^7"
                // becomes a range ending at "5^7".
                string[] ls_Parts = Filter.Split(new string[] { ".." }, System.StringSplitOptions.RemoveEmptyEntries);
                if (ls_Parts.Length == 2)
                {
                    return " and " + FieldName + " >= '" + Quote(ls_Parts[0].Trim()) + "' and " + FieldName + " <= '" + Quote(ls_Parts[1].Trim()) + "' ";
                }
            }

            // Parts joined with ^ are each converted and concatenated, so they combine with AND;
            // since ^ is split before |, "a^b|c" means a AND (b OR c).
            if (Filter.Contains("^"))
            {
                string[] ls_Parts = Filter.Split("^".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                string ls_Filter = string.Empty;
                foreach (string s in ls_Parts)
                {
                    if (s.Trim().Length > 0)
                    {
                        ls_Filter += GetFilter(FieldName, s);
                    }
                }
                return ls_Filter;
            }

            if (Filter.Contains("|"))
            {
                string[] ls_Parts = Filter.Split("|".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                string ls_Filter = string.Empty;
                foreach (string s in ls_Parts)
                {
                    if (s.Trim().Length > 0)
                    {
                        string ls_result = GetFilter(FieldName, s);
                        // Cuts each part's leading " and " (5 characters) so the parts can be
                        // joined with " or "; "a|b" yields " and (F = 'a'  or F = 'b'  )".
                        ls_Filter += ls_result.Substring(5, ls_result.Length - 5) + " or ";
                    }
                }
                if (ls_Filter.Length > 0)
                {
                    // Drops the "or " left after the last part; if every part was blank the result
                    // stays empty.
                    ls_Filter = ls_Filter.Substring(0, ls_Filter.Length - 3);
                    ls_Filter = " and (" + ls_Filter + ")";
                }
                return ls_Filter;
            }

            if (Filter.Contains("*"))
            {
                string ls_Filter = string.Empty;
                // * becomes the SQL % wildcard, and a leading <> turns the match into not like, so
                // "<>ab*" gives " and F not like 'ab%' ".
                if (Filter.StartsWith("<>"))
                {
                    ls_Filter = " and " + FieldName + " not like '" + Quote(Filter.Trim().Replace("<>", string.Empty).Replace("*", "%")) + "' ";
                }
                else
                {
                    ls_Filter = " and " + FieldName + " like '" + Quote(Filter.Trim().Replace("*", "%")) + "' ";
                }
                return ls_Filter;
            }

            // A filter with no operator prefix falls to the exact match at the end.
            if (Filter.StartsWith("<>") || Filter.StartsWith("!="))
            {
                string ls_Filter = " and " + FieldName + " <> '" + Quote(Filter.Substring(2, Filter.Length - 2)) + "' ";
                return ls_Filter;
            }
            else if (Filter.StartsWith(">="))
            {
                string ls_Filter = " and " + FieldName + " >= '" + Quote(Filter.Substring(2, Filter.Length - 2)) + "' ";
                return ls_Filter;
            }
            else if (Filter.StartsWith("<="))
            {
                string ls_Filter = " and " + FieldName + " <= '" + Quote(Filter.Substring(2, Filter.Length - 2)) + "' ";
                return ls_Filter;
            }
            else if (Filter.StartsWith(">"))
            {
                string ls_Filter = " and " + FieldName + " > '" + Quote(Filter.Substring(1, Filter.Length - 1)) + "' ";
                return ls_Filter;
            }
            else if (Filter.StartsWith("<"))
            {
                string ls_Filter = " and " + FieldName + " < '" + Quote(Filter.Substring(1, Filter.Length - 1)) + "' ";
                return ls_Filter;
            }
            else return " and " + FieldName + " = '" + Quote(Filter) + "' ";
        }

        /// <summary>
        /// Escape a value for use inside a quoted SQL literal
        /// </summary>
        private static string Quote(string value)
        {
            // O'Brien becomes O''Brien, which reads back as one quote inside the literal.
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Check that a @TODAY filter holds only a comparison and date arithmetic
        /// </summary>
        private static bool IsTodayExpression(string filter)
        {
            string rest = filter;
            // Only one leading operator is removed. After every @TODAY is deleted, what remains
            // must be digits, spaces, +, - or '.' with no "--", so "<@TODAY+1.5" passes and
            // "=@TODAY" fails.
            if (rest.StartsWith(">=") || rest.StartsWith("<=")) rest = rest.Substring(2);
            else if (rest.StartsWith(">") || rest.StartsWith("<")) rest = rest.Substring(1);
            rest = rest.Replace("@TODAY", string.Empty);
            if (rest.Contains("--")) return false;
            foreach (char c in rest)
            {
                if (!(c >= '0' && c <= '9') && c != ' ' && c != '+' && c != '-' && c != '.') return false;
            }
            return true;
        }

        public static string GetColumnName(int index)
        {
            int mod = index / 26;
            int remainder = index % 26;

            string result = string.Empty;
            // Letters have no zero digit, so an exact multiple of 26 borrows one from the higher
            // place: 52 gives "AZ" and 27 gives "AA". Index 0 yields "Z", so meaningful input
            // starts at 1.
            if (remainder == 0)
            {
                mod -= 1;
                remainder = 26;
            }
            if (mod > 0)
                result = GetColumnName(mod);
            // A remainder of 1 to 26 plus 64 gives 'A' to 'Z'.
            return result += (char)(remainder + 64);
        }

        public static double GetAmount(DataRow[] drs, string ColumnName)
        {
            double result=0.00;
            foreach (DataRow dr in drs)
            {
                // An empty array sums to 0. double.Parse uses the current culture and throws on
                // blank text, which is what a DBNull cell becomes.
                result +=double.Parse(dr[ColumnName].ToString().Trim());
            }
            return result;
        }

        public static void LoadManualFile(string sFileName)
        {
            // Starts a visible Word instance that the method never closes, so Word stays open
            // after it returns.
            Microsoft.Office.Interop.Word._Application app = new Microsoft.Office.Interop.Word.Application();
            Microsoft.Office.Interop.Word._Document doc = new Microsoft.Office.Interop.Word.Document();
            app.Visible = true;
            object oMissing = System.Reflection.Missing.Value;
            object readOnly = true;
            object isVisible = true;
            object fileName = sFileName;
            // Among Open's positional arguments, the first is the file name, the third opens it
            // read-only and the twelfth makes it visible; Missing.Value keeps Word's defaults for
            // the rest.
            doc = app.Documents.Open(ref fileName, ref oMissing, ref readOnly,
            ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
            ref oMissing, ref oMissing, ref isVisible, ref oMissing, ref oMissing, ref oMissing,
            ref oMissing);


        }
    }
}
