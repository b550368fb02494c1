/*
 * Returns pairs of an integer and a command string, given a minimum integer.
 */
using System;

namespace ElneTia.SQLite
{
    public interface ISqliteCommandLoader
    {
        Tuple<int, string>[] GetCommands(int min);
    }
}
