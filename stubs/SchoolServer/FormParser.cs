// Stand-in of the game's web server (school-server): parses query strings and POST bodies
// (application/x-www-form-urlencoded and multipart/form-data, as Unity's WWWForm may send either).
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace SchoolServer
{
    public static class FormParser
    {
        /// <summary>Parses "a=1&amp;b=2" (leading '?' allowed); '+' and %XX are decoded as UTF-8.</summary>
        public static Dictionary<string, string> ParseUrlEncoded(string s)
        {
            var result = new Dictionary<string, string>(StringComparer.Ordinal);
            if (string.IsNullOrEmpty(s)) return result;
            if (s.StartsWith("?")) s = s.Substring(1);
            foreach (string pair in s.Split('&'))
            {
                if (pair.Length == 0) continue;
                int eq = pair.IndexOf('=');
                string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                string value = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
                if (!result.ContainsKey(key)) result[key] = value;
            }
            return result;
        }

        /// <summary>Parses a POST body according to its Content-Type; unknown types give no fields.</summary>
        public static Dictionary<string, string> ParseBody(string contentType, byte[] body)
        {
            string ct = contentType ?? "";
            if (ct.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase))
                return ParseMultipart(ct, body);
            // Urlencoded is the default for WWWForm without binary data; also accept a missing Content-Type.
            return ParseUrlEncoded(Encoding.UTF8.GetString(body));
        }

        static Dictionary<string, string> ParseMultipart(string contentType, byte[] body)
        {
            var result = new Dictionary<string, string>(StringComparer.Ordinal);
            string boundary = HeaderParam(contentType, "boundary");
            if (string.IsNullOrEmpty(boundary)) return result;

            // Latin-1 maps bytes 1:1, so part values can be turned back into bytes and decoded as UTF-8.
            Encoding latin1 = Encoding.Latin1;
            string text = latin1.GetString(body);
            string[] parts = text.Split(new[] { "--" + boundary }, StringSplitOptions.None);
            // parts[0] is the preamble; the last one starts with "--" (closing delimiter).
            for (int i = 1; i < parts.Length; i++)
            {
                string part = parts[i];
                if (part.StartsWith("--")) break;
                if (part.StartsWith("\r\n")) part = part.Substring(2);
                int headerEnd = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (headerEnd < 0) continue;
                string headers = part.Substring(0, headerEnd);
                string value = part.Substring(headerEnd + 4);
                if (value.EndsWith("\r\n")) value = value.Substring(0, value.Length - 2);

                string name = null;
                foreach (string header in headers.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (header.StartsWith("Content-Disposition:", StringComparison.OrdinalIgnoreCase))
                        name = HeaderParam(header, "name");
                }
                if (name == null || result.ContainsKey(name)) continue;
                result[name] = Encoding.UTF8.GetString(latin1.GetBytes(value));
            }
            return result;
        }

        /// <summary>Reads a "; key=value" or "; key="value"" parameter from a header value.</summary>
        static string HeaderParam(string header, string key)
        {
            foreach (string piece in header.Split(';'))
            {
                string p = piece.Trim();
                int eq = p.IndexOf('=');
                if (eq < 0) continue;
                if (!string.Equals(p.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase)) continue;
                string v = p.Substring(eq + 1).Trim();
                if (v.Length >= 2 && v[0] == '"' && v[v.Length - 1] == '"') v = v.Substring(1, v.Length - 2);
                return v;
            }
            return null;
        }
    }
}
