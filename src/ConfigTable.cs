using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// One config table, config/&lt;name&gt;.txt: tab-separated, a header row of field names, one row a
/// record keyed by its first cell. Each cell goes into the row's field of the column's name
/// (columns without such a field are only kept as cells). Cells of other than plain types:
/// a Vector3 or a list of numbers is "a,b,c", a dictionary "k:v,k:v", a record its fields in
/// declaration order "a,b,c", and a list of records "a,b,c;a,b,c".
/// </summary>
public class ConfigTable<T> where T : new()
{
    private readonly string[] mHeader;
    protected readonly List<string[]> mCells = new List<string[]>();
    protected readonly List<T> mRows = new List<T>();

    public ConfigTable(string name)
    {
        string[] lines = ((TextAsset)Resources.Load("config/" + name)).text.Split('\n');
        mHeader = lines[0].TrimEnd('\r').Split('\t');
        for (int i = 1; i < lines.Length; i++)
        {
            string line = lines[i].TrimEnd('\r');
            if (line.Length == 0)
            {
                continue;
            }
            string[] cells = line.Split('\t');
            T row = NewRow(cells);
            for (int c = 0; c < mHeader.Length; c++)
            {
                FieldInfo field = row.GetType().GetField(mHeader[c]);
                if (field != null)
                {
                    field.SetValue(row, Parse(cells[c], field.FieldType));
                }
            }
            mCells.Add(cells);
            mRows.Add(row);
        }
    }

    /// <summary>The first row with this key, or null.</summary>
    public T Get(object key)
    {
        int i = IndexOf(key);
        return i < 0 ? default(T) : mRows[i];
    }

    /// <summary>The cell of the column in the first row with this key, or null.</summary>
    public string Cell(object key, string column)
    {
        int i = IndexOf(key);
        return i < 0 ? null : Cell(mCells[i], column);
    }

    private int IndexOf(object key)
    {
        string id = key.ToString();
        return mCells.FindIndex(cells => cells[0] == id);
    }

    protected string Cell(string[] cells, string column)
    {
        return cells[Array.IndexOf(mHeader, column)];
    }

    protected List<T> Find(object key)
    {
        List<T> rows = new List<T>();
        for (int i = 0; i < mCells.Count; i++)
        {
            if (mCells[i][0] == key.ToString())
            {
                rows.Add(mRows[i]);
            }
        }
        return rows;
    }

    /// <summary>The keys of all rows, a new list on each call.</summary>
    protected List<int> GetIds()
    {
        List<int> ids = new List<int>();
        foreach (string[] cells in mCells)
        {
            ids.Add(int.Parse(cells[0]));
        }
        return ids;
    }

    protected virtual T NewRow(string[] cells)
    {
        return new T();
    }

    private static object Parse(string text, Type type)
    {
        if (type == typeof(string))
        {
            return text;
        }
        if (type == typeof(int))
        {
            return int.Parse(text);
        }
        if (type == typeof(float))
        {
            return float.Parse(text, CultureInfo.InvariantCulture);
        }
        if (type == typeof(bool))
        {
            return text == "1";
        }
        if (type == typeof(Vector3))
        {
            string[] xyz = text.Split(',');
            return new Vector3((float)Parse(xyz[0], typeof(float)), (float)Parse(xyz[1], typeof(float)), (float)Parse(xyz[2], typeof(float)));
        }
        Type[] args = type.IsGenericType ? type.GetGenericArguments() : null;
        if (args != null && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            IList list = (IList)Activator.CreateInstance(type);
            foreach (string part in text.Split(args[0].IsPrimitive ? ',' : ';', StringSplitOptions.RemoveEmptyEntries))
            {
                list.Add(Parse(part, args[0]));
            }
            return list;
        }
        if (args != null)
        {
            IDictionary dictionary = (IDictionary)Activator.CreateInstance(type);
            foreach (string pair in text.Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = pair.Split(':');
                dictionary[Parse(kv[0], args[0])] = Parse(kv[1], args[1]);
            }
            return dictionary;
        }
        object record = Activator.CreateInstance(type);
        string[] values = text.Split(',');
        FieldInfo[] fields = type.GetFields();
        for (int i = 0; i < fields.Length; i++)
        {
            fields[i].SetValue(record, Parse(values[i], fields[i].FieldType));
        }
        return record;
    }
}
