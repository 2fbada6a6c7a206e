using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace BriveTo
{
    /// <summary>
    /// The program's saved values, kept as key=value lines in a plain INI file named after the
    /// program and placed beside its exe. Each Write goes to the file at once.
    /// </summary>
    public class IniFile
    {
        private static readonly Assembly program = typeof(IniFile).Assembly;

        private readonly string path = Path.ChangeExtension(program.Location, ".ini");

        /// <summary>
        /// Gives the stored value, or "" when the key has none.
        /// </summary>
        public string Read(string key)
        {
            string line = Lines().FirstOrDefault(l => l.StartsWith(key + "="));
            return line == null ? "" : line.Substring(key.Length + 1);
        }

        public void Write(string key, string value)
        {
            List<string> lines = Lines().Where(l => !l.StartsWith(key + "=")).ToList();
            if (lines.Count == 0) lines.Add("[" + program.GetName().Name + "]");
            lines.Add(key + "=" + value);
            File.WriteAllLines(path, lines);
        }

        private List<string> Lines()
        {
            return File.Exists(path) ? File.ReadAllLines(path).ToList() : new List<string>();
        }
    }
}
