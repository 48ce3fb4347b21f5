using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;

namespace IniFile
{
    /// <summary>
    /// A settings file held in memory: "[Section]" headers, each followed by its "key=value" lines
    /// in file order. Comment and blank lines are kept, so Save writes back everything it loaded.
    /// </summary>
    class IniFileReader
    {
        private class Section
        {
            public string Name;
            public List<string> Lines = new List<string>();
        }

        private readonly List<Section> m_Sections = new List<Section>();
        private readonly StringComparison m_Comparison;

        /// <summary>
        /// Loads the file when it exists; a null or empty name, or a file not there yet, gives an
        /// empty document. With caseSensitive false, section and key names match whatever their case.
        /// </summary>
        public IniFileReader(string fileName, bool caseSensitive)
        {
            m_Comparison = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            // Lines before the first header belong to a section with no name.
            Section current = new Section();
            m_Sections.Add(current);
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName)) return;
            foreach (string line in File.ReadAllLines(fileName))
            {
                string trimmed = line.Trim();
                if (trimmed.StartsWith("[") && trimmed.EndsWith("]"))
                {
                    current = new Section { Name = trimmed.Substring(1, trimmed.Length - 2).Trim() };
                    m_Sections.Add(current);
                }
                else current.Lines.Add(line);
            }
        }

        /// <summary>
        /// The file that Save writes.
        /// </summary>
        public string OutputFilename { get; set; }

        /// <summary>
        /// The section's items, each "key=value" as stored, in file order; null when the document
        /// has no such section.
        /// </summary>
        public StringCollection AllItemsInSection(string section)
        {
            Section found = FindSection(section);
            if (found == null) return null;
            StringCollection items = new StringCollection();
            foreach (string line in found.Lines)
            {
                // Blank lines and ";" comments are no items.
                string trimmed = line.Trim();
                if (trimmed.Length == 0 || trimmed.StartsWith(";")) continue;
                items.Add(line);
            }
            return items;
        }

        /// <summary>
        /// Replaces the key's value in that section, or adds the key at the end of the section, or
        /// adds the section at the end of the document.
        /// </summary>
        public void SetIniValue(string section, string key, string value)
        {
            Section found = FindSection(section);
            if (found == null)
            {
                found = new Section { Name = section };
                m_Sections.Add(found);
            }
            string line = key + "=" + value;
            for (int j = 0; j < found.Lines.Count; j++)
            {
                int i = found.Lines[j].IndexOf("=");
                if (i >= 0 && string.Equals(found.Lines[j].Substring(0, i), key, m_Comparison))
                {
                    found.Lines[j] = line;
                    return;
                }
            }
            // A new key goes after the section's last entry, before any blank lines that end it.
            int at = found.Lines.Count;
            while (at > 0 && found.Lines[at - 1].Trim().Length == 0) at--;
            found.Lines.Insert(at, line);
        }

        /// <summary>
        /// Writes the whole document to OutputFilename, each "[Section]" followed by its lines.
        /// </summary>
        public void Save()
        {
            List<string> lines = new List<string>();
            foreach (Section s in m_Sections)
            {
                if (s.Name != null) lines.Add("[" + s.Name + "]");
                lines.AddRange(s.Lines);
            }
            File.WriteAllLines(OutputFilename, lines);
        }

        private Section FindSection(string section)
        {
            return m_Sections.Find(s => string.Equals(s.Name, section, m_Comparison));
        }
    }
}
