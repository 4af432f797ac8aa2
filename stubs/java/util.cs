// Stand-in for the J# class library: java.util, handed on to System.Collections.
using System;
using System.Collections.Generic;

namespace java.util
{
  public interface Enumeration
  {
    bool hasMoreElements();
    object nextElement();
  }

  public class Vector
  {
    public virtual void addElement(object iElement) { lock (_list) _list.Add(iElement); }

    public virtual bool removeElement(object iElement) { lock (_list) return _list.Remove(iElement); }

    public virtual bool contains(object iElement) { lock (_list) return _list.Contains(iElement); }

    public virtual int size() { return _list.Count; }

    /// <summary>
    /// The enumeration works on a copy taken at this call, so later adds and removes are not seen.
    /// java.util.Vector's enumeration reads the live vector.
    /// </summary>
    public virtual Enumeration elements() { lock (_list) return new Elements(_list.ToArray()); }

    private class Elements : Enumeration
      {
        public Elements(object[] iElements)
          {
            _elements=iElements;
          }

        public virtual bool hasMoreElements() { return _next<_elements.Length; }

        public virtual object nextElement() { return _elements[_next++]; }

        private object[] _elements;
        private int _next;
      }

    private List<object> _list = new List<object>();
  }

  public class Hashtable
  {
    public virtual object get(object iKey)
      {
        lock (_table)
          {
            object value;
            return _table.TryGetValue(iKey, out value) ? value : null;
          }
      }

    /// <summary>
    /// A null value is stored here, unlike java.util.Hashtable, which throws on a null value.
    /// </summary>
    public virtual object put(object iKey, object iValue)
      {
        lock (_table)
          {
            object old=get(iKey);
            _table[iKey]=iValue;
            return old;
          }
      }

    public override String ToString()
      {
        lock (_table)
          {
            List<String> entries = new List<String>();
            foreach (KeyValuePair<object, object> entry in _table)
              entries.Add(entry.Key + "=" + entry.Value);
            return "{" + String.Join(", ", entries) + "}";
          }
      }

    private Dictionary<object, object> _table = new Dictionary<object, object>();
  }

  public class StringTokenizer
  {
    public StringTokenizer(String iString, String iDelimiters)
      {
        _tokens=iString.Split(iDelimiters.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
      }

    public virtual int countTokens() { return _tokens.Length-_next; }

    public virtual bool hasMoreTokens() { return _next<_tokens.Length; }

    public virtual String nextToken() { return _tokens[_next++]; }

    private String[] _tokens;
    private int _next;
  }
}

namespace java.util.zip
{
}
