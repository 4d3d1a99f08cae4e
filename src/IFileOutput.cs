/// <summary>
/// Output of text to a file, one value at a time between StartWrite and EndWrite (TextWriteIO).
/// </summary>
public interface IFileOutput
{
    void StartWrite(string outer);

    void EndWrite();

    void write(object value);
}
