// Stand-in for the dialog framework's XML tree (com.quavanex.catjsystem.CATXMLNode and catjsyxmlapp.CATXmlDefaultNode),
// parsed with System.Xml and written out as plain XML.
using System;
using System.Xml;
using java.io;
using java.util;
using com.quavanex.catjsystem.catjsyxmlapp;

namespace com.quavanex.catjsystem
{
  public class CATXMLNode
  {
    public CATXMLNode(String iTag)
      {
        _tag=iTag;
      }

    public virtual String getTag() { return _tag; }

    public virtual bool tagIs(String iTag) { return _tag.Equals(iTag); }

    public virtual String getAttr(String iName, String iDefault)
      {
        int index=_attrNames.IndexOf(iName);
        return index<0 ? iDefault : _attrValues[index];
      }

    public virtual void setAttr(String iName, String iValue)
      {
        int index=_attrNames.IndexOf(iName);
        if (index>=0)
          {
            _attrNames.RemoveAt(index);
            _attrValues.RemoveAt(index);
          }
        if (iValue==null) return;
        _attrNames.Add(iName);
        _attrValues.Add(iValue);
      }

    public virtual bool attrIs(String iName, String iValue) { return iValue.Equals(getAttr(iName, null)); }

    public virtual void addNode(CATXMLNode iNode)
      {
        if (iNode!=null) _children.addElement(iNode);
      }

    public virtual Enumeration getChildren() { return _children.elements(); }

    public virtual void setContent(String iContent) { _content=iContent; }

    public virtual void setFirstContent(String iContent) { _content=iContent; }

    public virtual void streamNode(Writer iWriter) { streamNode(iWriter, null); }

    public virtual void streamNode(Writer iWriter, String iIndent)
      {
        String indent = iIndent==null ? "" : iIndent;
        String newLine = iIndent==null ? "" : "\n";
        iWriter.write(indent + "<" + _tag);
        for (int i=0;i<_attrNames.Count;i++)
          iWriter.write(" " + _attrNames[i] + "=\"" + escape(_attrValues[i]).Replace("\"", "&quot;") + "\"");
        Enumeration children=getChildren();
        if (_content==null && !children.hasMoreElements())
          {
            iWriter.write("/>" + newLine);
            return;
          }
        iWriter.write(">" + (_content==null ? newLine : escape(_content)));
        while (children.hasMoreElements())
          ((CATXMLNode)children.nextElement()).streamNode(iWriter, iIndent==null ? null : indent + "  ");
        iWriter.write((_content==null ? indent : "") + "</" + _tag + ">" + newLine);
      }

    public static CATXMLNode createNode(Reader iReader)
      {
        XmlDocument document = new XmlDocument();
        document.Load(iReader._reader);
        return convert(document.DocumentElement);
      }

    private static CATXmlDefaultNode convert(XmlElement iElement)
      {
        CATXmlDefaultNode node = new CATXmlDefaultNode(iElement.Name);
        foreach (XmlAttribute attr in iElement.Attributes)
          node.setAttr(attr.Name, attr.Value);
        String content="";
        foreach (XmlNode child in iElement.ChildNodes)
          {
            if (child is XmlElement) node.addNode(convert((XmlElement)child));
            else if (child is XmlText || child is XmlCDataSection) content+=child.Value;
          }
        if (content.Length>0) node.setContent(content);
        return node;
      }

    private static String escape(String iText)
      {
        return iText.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
      }

    protected String _content;
    private String _tag;
    private System.Collections.Generic.List<String> _attrNames = new System.Collections.Generic.List<String>();
    private System.Collections.Generic.List<String> _attrValues = new System.Collections.Generic.List<String>();
    private Vector _children = new Vector();
  }
}

namespace com.quavanex.catjsystem.catjsyxmlapp
{
  public class CATXmlDefaultNode : CATXMLNode
  {
    public CATXmlDefaultNode(String iTag) : base(iTag) {}

    public virtual String getContent() { return _content; }
  }
}
