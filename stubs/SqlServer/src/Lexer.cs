// Stand-in for Microsoft SQL Server: splits T-SQL text into tokens.
using System;
using System.Collections.Generic;
using System.Text;

namespace SqlServerStandIn
{
    public enum Tk { Word, QuotedIdent, String, Number, Variable, Symbol, Blob }

    public sealed class Token
    {
        public Tk Kind;
        public string Text;     // identifier/keyword/symbol text, string value, number text, @name
        public bool Unicode;    // N'...'

        public Token(Tk kind, string text) { Kind = kind; Text = text; }

        public bool Is(string word) => (Kind == Tk.Word) && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
        public bool IsSym(string s) => Kind == Tk.Symbol && Text == s;
        public bool IsName => Kind == Tk.Word || Kind == Tk.QuotedIdent;
        public string Upper => Text.ToUpperInvariant();
        public override string ToString() => Kind == Tk.String ? "'" + Text + "'" : Text;
    }

    public static class Lexer
    {
        public static List<Token> Lex(string sql)
        {
            var list = new List<Token>();
            int i = 0, n = sql.Length;
            while (i < n)
            {
                char c = sql[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && i + 1 < n && sql[i + 1] == '-')
                {
                    while (i < n && sql[i] != '\n') i++;
                    continue;
                }
                if (c == '/' && i + 1 < n && sql[i + 1] == '*')
                {
                    int depth = 0;
                    while (i < n)
                    {
                        if (sql[i] == '/' && i + 1 < n && sql[i + 1] == '*') { depth++; i += 2; }
                        else if (sql[i] == '*' && i + 1 < n && sql[i + 1] == '/') { depth--; i += 2; if (depth == 0) break; }
                        else i++;
                    }
                    continue;
                }
                if ((c == 'N' || c == 'n') && i + 1 < n && sql[i + 1] == '\'')
                {
                    i++;
                    var t = new Token(Tk.String, ReadQuoted(sql, ref i, '\'', '\'')) { Unicode = true };
                    list.Add(t);
                    continue;
                }
                if (c == '\'') { list.Add(new Token(Tk.String, ReadQuoted(sql, ref i, '\'', '\''))); continue; }
                if (c == '[') { list.Add(new Token(Tk.QuotedIdent, ReadQuoted(sql, ref i, '[', ']'))); continue; }
                // Double quotes always delimit an identifier here; SQL Server reads them as a
                // string when QUOTED_IDENTIFIER is OFF.
                if (c == '"') { list.Add(new Token(Tk.QuotedIdent, ReadQuoted(sql, ref i, '"', '"'))); continue; }
                if (c == '0' && i + 1 < n && (sql[i + 1] == 'x' || sql[i + 1] == 'X'))
                {
                    int s = i; i += 2;
                    while (i < n && Uri.IsHexDigit(sql[i])) i++;
                    list.Add(new Token(Tk.Blob, sql.Substring(s + 2, i - s - 2)));
                    continue;
                }
                if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
                {
                    int s = i;
                    while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                    if (i < n && (sql[i] == 'e' || sql[i] == 'E') && i + 1 < n && (char.IsDigit(sql[i + 1]) || sql[i + 1] == '-' || sql[i + 1] == '+'))
                    {
                        i += 2;
                        while (i < n && char.IsDigit(sql[i])) i++;
                    }
                    list.Add(new Token(Tk.Number, sql.Substring(s, i - s)));
                    continue;
                }
                if (c == '@')
                {
                    int s = i; i++;
                    if (i < n && sql[i] == '@') i++;
                    while (i < n && IsWordChar(sql[i])) i++;
                    list.Add(new Token(Tk.Variable, sql.Substring(s, i - s)));
                    continue;
                }
                if (IsWordChar(c) || c == '#')
                {
                    int s = i; i++;
                    while (i < n && (IsWordChar(sql[i]) || sql[i] == '#')) i++;
                    list.Add(new Token(Tk.Word, sql.Substring(s, i - s)));
                    continue;
                }
                string two = i + 1 < n ? sql.Substring(i, 2) : null;
                if (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "!<" || two == "!>" || two == "||" || two == "+=" || two == "-=")
                {
                    list.Add(new Token(Tk.Symbol, two == "!<" ? ">=" : two == "!>" ? "<=" : two));
                    i += 2;
                    continue;
                }
                list.Add(new Token(Tk.Symbol, c.ToString()));
                i++;
            }
            return list;
        }

        private static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '$';

        private static string ReadQuoted(string sql, ref int i, char open, char close)
        {
            var sb = new StringBuilder();
            i++;
            while (i < sql.Length)
            {
                if (sql[i] == close)
                {
                    if (i + 1 < sql.Length && sql[i + 1] == close) { sb.Append(close); i += 2; continue; }
                    i++;
                    return sb.ToString();
                }
                sb.Append(sql[i++]);
            }
            throw new SqlError(105, $"Unclosed quotation mark after the character string '{sb}'.");
        }
    }
}
