// Stand-in for the J# class library: java.io, handed on to System.IO.
using System;

namespace java.io
{
  public class IOException : java.lang.Throwable
  {
  }

  public class File
  {
    public File(String iPath)
      {
        _path=iPath;
      }

    public virtual String getPath() { return _path; }

    private String _path;
  }

  public class InputStream
  {
    public InputStream(System.IO.Stream iStream)
      {
        _stream=iStream;
      }

    internal System.IO.Stream _stream;
  }

  public class ByteArrayInputStream : InputStream
  {
    public ByteArrayInputStream(sbyte[] iData) : base(new System.IO.MemoryStream((byte[])(Array)iData)) {}
  }

  public class FileInputStream : InputStream
  {
    public FileInputStream(File iFile) : base(System.IO.File.OpenRead(iFile.getPath())) {}
  }

  public class OutputStream
  {
    public OutputStream(System.IO.Stream iStream)
      {
        _stream=iStream;
      }

    public virtual void write(sbyte[] iData) { _stream.Write((byte[])(Array)iData, 0, iData.Length); }

    public virtual void flush() { _stream.Flush(); }

    internal System.IO.Stream _stream;
  }

  public class Reader
  {
    protected Reader(System.IO.TextReader iReader)
      {
        _reader=iReader;
      }

    internal System.IO.TextReader _reader;
  }

  public class InputStreamReader : Reader
  {
    public InputStreamReader(InputStream iStream) : base(new System.IO.StreamReader(iStream._stream, System.Text.Encoding.UTF8)) {}
  }

  public class Writer
  {
    protected Writer(System.IO.TextWriter iWriter)
      {
        _writer=iWriter;
      }

    public virtual void write(String iText) { _writer.Write(iText); }

    public virtual void flush() { _writer.Flush(); }

    public virtual void close() { _writer.Dispose(); }

    internal System.IO.TextWriter _writer;
  }

  public class OutputStreamWriter : Writer
  {
    /// <summary>
    /// iEncoding is ignored. This stub always writes UTF-8 without a byte order mark, and its close
    /// leaves the underlying stream open. java.io instead uses the named charset and closes the
    /// stream.
    /// </summary>
    public OutputStreamWriter(OutputStream iStream, String iEncoding) : base(new System.IO.StreamWriter(iStream._stream, new System.Text.UTF8Encoding(false), 1024, true)) {}
  }

  public class StringWriter : Writer
  {
    public StringWriter() : base(new System.IO.StringWriter()) {}

    public override String ToString() { return _writer.ToString(); }
  }

  public class PrintStream : Writer
  {
    public PrintStream(System.IO.TextWriter iWriter) : base(iWriter) {}

    public virtual void println(String iText) { _writer.WriteLine(iText); }
  }
}
