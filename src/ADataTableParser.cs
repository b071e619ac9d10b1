/*
 * Turns a newline-separated, '|'-delimited text table into AData rows. Read walks the lines,
 * ReadLine splits each one into tokens, and a subclass's ReadData builds the object.
 */
using System;

public abstract class ADataTableParser
{
    public void Read(string table, DataManager manager)
    {
        string[] data = table.Split('\n');
        // Starts at index 1, so the first line of the table is never parsed.
        for (int i = 1; i < data.Length; i++)
        {
            AData aData = ReadLine(data[i]);
			// Blank lines and lines that fail to parse still reach AddData, as null.
			manager.AddData( aData );
        }
    }

    private AData ReadLine(string line)
    {
        if (line.Trim().Length == 0)
        {
            return null;
        }
        string[] tokens = line.Split('|');
        try
        {
            AData data = ReadData(tokens);
            return data;
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("Data parsing error. dataLine : " + line + "\n" + e);
        }
        return null;
    }

    protected abstract AData ReadData(string[] tokens);
}
