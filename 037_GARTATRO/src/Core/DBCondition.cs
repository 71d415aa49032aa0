namespace GARTATRO
{
    /// <summary>A column of a table; compared with a value it gives the condition DB.GetRow takes.</summary>
    public class DBColumn
    {
        public readonly string Table;
        public readonly string Name;

        public DBColumn(string table, string name)
        {
            Table = table;
            Name = name;
        }

        public static DBCondition operator ==(DBColumn column, object value)
        {
            return new DBCondition(column, " = ", value);
        }

        public static DBCondition operator !=(DBColumn column, object value)
        {
            return new DBCondition(column, " <> ", value);
        }
    }

    /// <summary>A column, an operator (" = " or " &lt;&gt; ") and the value it is compared with, which goes to the database as a parameter.</summary>
    public class DBCondition
    {
        public readonly DBColumn Column;
        public readonly string Operator;
        public readonly object Value;

        public DBCondition(DBColumn column, string op, object value)
        {
            Column = column;
            Operator = op;
            Value = value;
        }
    }
}
