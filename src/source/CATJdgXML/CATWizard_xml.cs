/*
 * Mirrors a wizard to an XML client. get renders every child except the one named
 * PrivateButtonArea and subscribes onPositionChanged to the wizard refresh, which logs the current
 * position. process maps a client button press to the wizard's next, previous or cancel
 * notification and queues it in the notification list.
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
public class CATWizard_xml : CATXMLWidgetRenderer
{
    public override CATXMLNode get(CATDialog iDialog, CATXMLRenderer iRenderer)
    {
        CATWizard wizard = (CATWizard)iDialog;

        CATXMLNode wizardNode = base.get(iDialog, iRenderer);

		Enumeration enumChildren = wizard.getChildren();
        while(enumChildren.hasMoreElements())
        {
            CATDialog child = (CATDialog) enumChildren.nextElement();
			// The child named PrivateButtonArea is left out of the XML.
			if(!child.getName().Equals("PrivateButtonArea"))
			{
				CATXMLNode	childNode = CATXMLRenderer.render(child, iRenderer);

				wizardNode.addNode( childNode );
			}
        }

        // The refresh callback is registered only after all children have been rendered.
        wizard.addCallback(CATPrivate._refreshWizard, this, "onPositionChanged", iRenderer);

        return wizardNode;
    }

	public virtual void onPositionChanged(CATDialog iDialog, CATNotification iNotif, System.Object iData) 
	{
		CATXMLNode eventNode = new CATXMLNode("Event");
		eventNode.setAttr ("Source", iDialog.getPath());

		eventNode.setAttr ("Position", ((CATWizard)iDialog).getPosition ());

		((CATXMLRenderer)iData).logMessage(eventNode);
	}

    public override void process(CATNotificationList iNotifications,CATDialog iDialog,CATXMLNode iMessage,CATXMLRenderer iRenderer)
    {
        CATWizard wizard  = (CATWizard) iDialog;

        String button = iMessage.getAttr("Button", "");
        // The three names are distinct, so at most one notification is queued. A missing or
        // unknown Button value queues nothing.
        if (button.Equals("Next"    )) iNotifications.add(wizard, wizard.getNextNotification());
        if (button.Equals("Previous")) iNotifications.add(wizard, wizard.getPreviousNotification());
        if (button.Equals("Cancel"  )) iNotifications.add(wizard, wizard.getCancelNotification());
    }
}

}
