/*
 * Renders a web part frame as its base XML node plus, at most, its first child rendered through
 * CATXMLRenderer. Any further children are not emitted.
 */
using com.quavanex.catjdialog.catjdpublic;
using com.quavanex.catjsystem;
using java.util;
using com.quavanex.catjdialog.catjdgxml;
using com.quavanex.catjdialog.catjdgtheme;
using com.ms.vjsharp.lang;
using java.lang;

namespace com.quavanex.catjdialog.catjdgxml
{
public class CATWebPartFrame_xml : CATXMLWidgetRenderer
{
    public override CATXMLNode get(CATDialog iDialog, CATXMLRenderer iRenderer)
    {
        CATXMLNode	node = base.get(iDialog, iRenderer);

		Enumeration enumChildren = iDialog.getChildren();
        // A null enumeration, or an empty one, leaves the frame node without a child.
        if(enumChildren != null)
        {
            if(enumChildren.hasMoreElements())
            {
                CATDialog child = (CATDialog) enumChildren.nextElement();
                CATXMLNode	childNode = CATXMLRenderer.render(child, iRenderer);

                node.addNode( childNode );
            }
        }
        return node;
    }
}

}
