/*
 * Writes strings to a text file one line at a time. StartWrite must run first to open the path,
 * write appends a line, and EndWrite closes the file.
 */
using System.IO;

public class TextWriteIO : IFileOutput
{
    private StreamWriter writer;

    public void StartWrite(string outer)
    {
        // A StreamWriter built from a path creates the file or overwrites an existing one.
        this.writer = new StreamWriter(outer);
    }

    public void EndWrite()
    {
        this.writer.Close();
    }

    public void write(object value)
    {
        // A value that is not a string throws InvalidCastException.
        string dataString = (string)value;
        this.writer.WriteLine(dataString);
        // Flushing after every line puts each line in the file even if EndWrite is never called.
        this.writer.Flush();
    }
}
