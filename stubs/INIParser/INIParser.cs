// Stand-in for the INI Parser asset (INIParser): a small INI reader and writer; Close writes the changes back to the file (or the text asset's local copy) that was opened.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public class INIParser
{
    // Sections in file order, each with its keys in order; names compare without case.
    private readonly List<string> _sectionOrder = new List<string>();
    private readonly Dictionary<string, List<KeyValuePair<string, string>>> _sections =
        new Dictionary<string, List<KeyValuePair<string, string>>>(StringComparer.OrdinalIgnoreCase);
    private string _path;
    private bool _changed;

    /// <summary>Reads the file at path (none yet: empty); Close writes the changes back to it.</summary>
    public void Open(string path)
    {
        Close();
        _path = path;
        Parse(File.Exists(path) ? File.ReadAllText(path) : string.Empty);
    }

    /// <summary>As the library does: the asset's copy in local storage (persistent data path, by the asset's
    /// name) is read when it exists, else the asset's text; Close writes the changes to that copy.</summary>
    public void Open(TextAsset asset)
    {
        Close();
        if (asset == null) { Parse(string.Empty); return; }
        string path = Path.Combine(Application.persistentDataPath, asset.name);
        Parse(File.Exists(path) ? File.ReadAllText(path) : asset.text);
        _path = path;
    }

    public void Close()
    {
        if (_path != null && _changed)
        {
            File.WriteAllText(_path, ToText());
        }
        _path = null;
        _changed = false;
        _sectionOrder.Clear();
        _sections.Clear();
    }

    public string ReadValue(string section, string key, string defaultValue)
    {
        string value;
        return TryGet(section, key, out value) ? value : defaultValue;
    }

    public int ReadValue(string section, string key, int defaultValue)
    {
        string text;
        int value;
        return TryGet(section, key, out text) && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
    }

    public bool ReadValue(string section, string key, bool defaultValue)
    {
        string text;
        if (!TryGet(section, key, out text)) return defaultValue;
        if (text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase)) return true;
        if (text == "0" || text.Equals("false", StringComparison.OrdinalIgnoreCase)) return false;
        return defaultValue;
    }

    public void WriteValue(string section, string key, string value)
    {
        List<KeyValuePair<string, string>> entries = GetSection(section);
        int i = entries.FindIndex(e => string.Equals(e.Key, key, StringComparison.OrdinalIgnoreCase));
        KeyValuePair<string, string> entry = new KeyValuePair<string, string>(key, value ?? string.Empty);
        if (i < 0) entries.Add(entry); else entries[i] = entry;
        _changed = true;
    }

    public void WriteValue(string section, string key, int value)
    {
        WriteValue(section, key, value.ToString(CultureInfo.InvariantCulture));
    }

    public void WriteValue(string section, string key, bool value)
    {
        WriteValue(section, key, value ? "1" : "0");
    }

    private bool TryGet(string section, string key, out string value)
    {
        value = null;
        List<KeyValuePair<string, string>> entries;
        if (!_sections.TryGetValue(section, out entries)) return false;
        int i = entries.FindIndex(e => string.Equals(e.Key, key, StringComparison.OrdinalIgnoreCase));
        if (i < 0) return false;
        value = entries[i].Value;
        return true;
    }

    private List<KeyValuePair<string, string>> GetSection(string section)
    {
        List<KeyValuePair<string, string>> entries;
        if (!_sections.TryGetValue(section, out entries))
        {
            entries = new List<KeyValuePair<string, string>>();
            _sections.Add(section, entries);
            _sectionOrder.Add(section);
        }
        return entries;
    }

    // "[section]" starts a section, "key=value" sets a key in it; blank lines and ";" or "#" comments are skipped.
    private void Parse(string text)
    {
        string section = string.Empty;
        foreach (string raw in text.Split('\n'))
        {
            string line = raw.Trim();
            if (line.Length == 0 || line[0] == ';' || line[0] == '#') continue;
            if (line[0] == '[' && line[line.Length - 1] == ']')
            {
                section = line.Substring(1, line.Length - 2).Trim();
                GetSection(section);
                continue;
            }
            int eq = line.IndexOf('=');
            if (eq > 0)
            {
                WriteValue(section, line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim());
            }
        }
        _changed = false;
    }

    private string ToText()
    {
        StringBuilder sb = new StringBuilder();
        foreach (string section in _sectionOrder)
        {
            if (section.Length > 0) sb.Append('[').Append(section).Append("]\n");
            foreach (KeyValuePair<string, string> e in _sections[section])
            {
                sb.Append(e.Key).Append('=').Append(e.Value).Append('\n');
            }
            sb.Append('\n');
        }
        return sb.ToString();
    }
}
