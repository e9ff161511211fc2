// Stand-in of the game's web server (school-server): loads and queries the plain data file
// (users, experiment version records, the webscript line).
using System;
using System.Collections.Generic;
using System.IO;

namespace SchoolServer
{
    public sealed class SchoolUser
    {
        public string Name;
        public string Email;
        public string Password;
    }

    public sealed class SchoolData
    {
        public readonly List<SchoolUser> Users = new List<SchoolUser>();
        public readonly List<string> VersionRecords = new List<string>();
        public string Text = "";

        public static SchoolData Load(string path)
        {
            var data = new SchoolData();
            bool haveText = false;
            int lineNo = 0;
            foreach (string raw in File.ReadAllLines(path))
            {
                lineNo++;
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                int bar = line.IndexOf('|');
                string kind = bar < 0 ? line : line.Substring(0, bar);
                string rest = bar < 0 ? "" : line.Substring(bar + 1);
                switch (kind)
                {
                    case "user":
                        string[] f = rest.Split('|');
                        if (f.Length != 3)
                            throw new FormatException(path + ":" + lineNo + ": expected user|name|email|password");
                        data.Users.Add(new SchoolUser { Name = f[0], Email = f[1], Password = f[2] });
                        break;
                    case "version":
                        data.VersionRecords.Add(rest);
                        break;
                    case "text":
                        if (!haveText) { data.Text = rest; haveText = true; }
                        break;
                    default:
                        throw new FormatException(path + ":" + lineNo + ": unknown record kind '" + kind + "'");
                }
            }
            return data;
        }

        /// <summary>Finds a user by name or e-mail (case-insensitive); null when none.</summary>
        public SchoolUser Find(string nameOrEmail)
        {
            if (string.IsNullOrEmpty(nameOrEmail)) return null;
            foreach (SchoolUser u in Users)
            {
                if (string.Equals(u.Name, nameOrEmail, StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(u.Email, nameOrEmail, StringComparison.OrdinalIgnoreCase))
                    return u;
            }
            return null;
        }
    }
}
