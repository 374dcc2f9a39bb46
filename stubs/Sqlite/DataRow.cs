// Stand-in for the SQLite kit's DataRow: one result row, its values indexed by column name.
using System.Collections.Generic;

public class DataRow
{
    private Dictionary<string, object> values = new Dictionary<string, object>();

    public object this[string column]
    {
        get { return values[column]; }
        set { values[column] = value; }
    }
}
