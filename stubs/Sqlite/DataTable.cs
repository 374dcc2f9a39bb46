// Stand-in for the SQLite kit's DataTable: the rows a query returned, in order.
using System.Collections.Generic;

public class DataTable
{
    public List<DataRow> Rows = new List<DataRow>();
}
