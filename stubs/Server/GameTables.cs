// Stand-in for the game server: it reads the game's own data tables (Resources/CSV/*.csv, tab
// separated, a header row first) for the prices and rewards that the client shows from them too.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public static class GameTables
{
    /// <summary>The first folder named rel found in or above the program's folder, or null.</summary>
    public static string Find(string rel)
    {
        for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
        {
            string path = Path.Combine(dir.FullName, rel);
            if (Directory.Exists(path)) return path;
        }
        return null;
    }

    static readonly string csvDir = Find(Path.Combine("Resources", "CSV"));

    /// <summary>All lines of a table, header first, cells trimmed; none when the table is missing.</summary>
    public static List<string[]> Lines(string name)
    {
        string path = csvDir == null ? null : Path.Combine(csvDir, name + ".csv");
        if (path == null || !File.Exists(path)) return new List<string[]>();
        return File.ReadAllLines(path).Where(l => l.Trim().Length > 0)
            .Select(l => l.Split('\t').Select(c => c.Trim()).ToArray()).ToList();
    }

    /// <summary>The data rows of a table (no header, none whose first cell is empty).</summary>
    public static List<string[]> Rows(string name)
    {
        return Lines(name).Skip(1).Where(r => r[0].Length > 0).ToList();
    }

    /// <summary>The row whose first cell is the given id, or null.</summary>
    public static string[] Row(string name, int id)
    {
        return Rows(name).FirstOrDefault(r => r[0] == id.ToString());
    }

    public static int Int(string[] row, int col)
    {
        int n;
        return row != null && col < row.Length && int.TryParse(row[col], out n) ? n : 0;
    }
}
