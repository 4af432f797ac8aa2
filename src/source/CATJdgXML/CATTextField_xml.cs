/*
 * Renders a text field as an XML node and keeps the client in step in both directions. get builds
 * the node and subscribes onTextChanged to the field's text refresh. That handler logs a
 * TextChanged event through the renderer passed as callback data. process applies text that the
 * client sends back.
 */
using System;
using com.quavanex.catjdialog.catjdpublic;
using com.quavanex.catjsystem;
using java.util;
using com.quavanex.catjdialog.catjdgxml;
using com.quavanex.catjdialog.catjdgtheme;
using com.ms.vjsharp.lang;
using java.lang;

namespace com.quavanex.catjdialog.catjdgxml
{
public class CATTextField_xml : CATXMLWidgetRenderer
{
    public override CATXMLNode get(CATDialog iDialog, CATXMLRenderer iRenderer)
    {
        CATTextField textField = (CATTextField)iDialog;

        CATXMLNode textNode = base.get(iDialog, iRenderer);

        // register the callback for the widget refresh
        textField.addCallback(CATPrivate._refreshText, this, "onTextChanged", iRenderer);

        return textNode;
    }

	public virtual void onTextChanged(CATDialog iDialog,CATNotification iNotification,System.Object iData)
	{
        CATXMLNode	eventNode = new CATXMLNode("Event");
        eventNode.setAttr ("Source", iDialog.getPath());
        eventNode.setAttr ("Type", "TextChanged");

        String text = ((CATTextField)iDialog).getText();
        // Each double quote in the text becomes a caret before the text is stored in the Text
        // attribute.
        text = StringImpl.replace(text, '\"', '^');

        eventNode.setAttr ("Text", text);
        
        CATXMLRenderer xmlrenderer = (CATXMLRenderer)iData;
        xmlrenderer.logMessage( eventNode );

    }

    /// <summary>
    /// A message with no Text attribute sets the field to the empty string. The change goes through
    /// the notification list that was passed in.
    /// </summary>
    public override void process(CATNotificationList iNotifications,CATDialog iDialog,com.quavanex.catjsystem.CATXMLNode iMessage,CATXMLRenderer iRenderer)
    {
        // Default values
        String text = iMessage.getAttr("Text", "");

        ((CATTextField) iDialog)._internalSetText(iNotifications, text);
    }
}
}
