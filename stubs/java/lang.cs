// Stand-in for the J# class library: java.lang, and the com.ms.vjsharp runtime helpers that the converted code calls.
using System;

namespace java.lang
{
  public class Integer
  {
    public Integer(int iValue)
      {
        _value=iValue;
      }

    public virtual int intValue() { return _value; }

    public static String toString(int iValue) { return iValue.ToString(); }

    public override String ToString() { return _value.ToString(); }

    private int _value;
  }

  public class Boolean
  {
    public Boolean(bool iValue)
      {
        _value=iValue;
      }

    public virtual bool booleanValue() { return _value; }

    public override String ToString() { return _value ? "true" : "false"; }

    private bool _value;
  }

  public class Character
  {
    public Character(char iValue)
      {
        _value=iValue;
      }

    public override bool Equals(object iOther) { return iOther is Character && ((Character)iOther)._value==_value; }

    public override int GetHashCode() { return _value; }

    private char _value;
  }

  public class Class
  {
    private Class(Type iType)
      {
        _type=iType;
      }

    public static Class FromType(Type iType) { return new Class(iType); }

    public virtual String getName() { return _type.FullName; }

    private Type _type;
  }

  public class Throwable : global::System.Exception
  {
    public Throwable() {}

    /// <summary>
    /// The message is taken from the cause's Message, and a null cause throws here.
    /// java.lang.Throwable(Throwable) accepts null and uses cause.toString() as its message.
    /// </summary>
    public Throwable(global::System.Exception iCause) : base(iCause.Message, iCause) {}

    public virtual void printStackTrace()
      {
        global::System.Console.Error.WriteLine(this);
      }
  }

  public class System
  {
    public static java.io.PrintStream @out = new java.io.PrintStream(global::System.Console.Out);

    public static void arraycopy(object iSrc, int iSrcPos, object iDest, int iDestPos, int iLength)
      {
        global::System.Array.Copy((global::System.Array)iSrc, iSrcPos, (global::System.Array)iDest, iDestPos, iLength);
      }
  }
}

namespace com.ms.vjsharp.lang
{
  public class ObjectImpl
  {
    public static java.lang.Class getClass(object iObject) { return java.lang.Class.FromType(iObject.GetType()); }

    public static object clone(object iObject)
      {
        return typeof(object).GetMethod("MemberwiseClone", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(iObject, null);
      }

    public static String jloToString(object iObject) { return getClass(iObject).getName() + "@" + iObject.GetHashCode().ToString("x"); }
  }

  public class StringImpl
  {
    public static String replace(String iString, char iOld, char iNew) { return iString.Replace(iOld, iNew); }

    public static sbyte[] getBytes(String iString) { return (sbyte[])(Array)System.Text.Encoding.UTF8.GetBytes(iString); }
  }

  public class ThrowableWrapper
  {
    public static java.lang.Throwable wrapThrowable(Exception iException)
      {
        return iException as java.lang.Throwable ?? new java.lang.Throwable(iException);
      }
  }

  public class __n214b0f1c28eed475ce67c68b
  {
    public static String genCastToString(object iObject) { return (String)iObject; }

    public static bool isInstanceOfString(object iObject) { return iObject is String; }
  }
}

namespace com.ms.vjsharp.cor
{
  [AttributeUsage(AttributeTargets.All)]
  public class JavaThrownExceptionsAttribute : Attribute
  {
    public JavaThrownExceptionsAttribute(String iExceptions) {}
  }
}
