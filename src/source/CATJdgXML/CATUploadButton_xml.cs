/*
 * Receives an uploaded file as the binary content of a client message and decodes it. It writes
 * the bytes to the stream the uploader widget supplies. It then reports completion to the widget
 * with the file name and any write error.
 */
using System;
using com.quavanex.catjdialog.catjdpublic;
using com.quavanex.catjsystem;
using catjsyxmlapp = com.quavanex.catjsystem.catjsyxmlapp;
using cathtml      = com.quavanex.catjsystem.cathtml;
using java.util;
using com.quavanex.catjdialog.catjdgxml;
using cathtml2     = com.quavanex.catjdialog.catjdgxml.cathtml;
using com.quavanex.catjdialog.catjdgtheme;
using catjdgthtml2 = com.quavanex.catjdialog.catjdgtheme.cathtml;
using com.ms.vjsharp.lang;
using java.io;
using java.lang;

namespace com.quavanex.catjdialog.catjdgxml
{
public class CATUploadButton_xml : CATXMLWidgetRenderer
{
    public override void process(CATNotificationList iNotifications, CATDialog iDialog, CATXMLNode iMessage, CATXMLRenderer iRenderer)
    {
        CATIUploader uploader = (CATIUploader)iDialog;
        String fileName = iMessage.getAttr("FileName", null);

        // The message must be a CATXmlDefaultNode; CATUtilities decodes its content into bytes.
        sbyte[] data = CATUtilities.decodeBinary(((com.quavanex.catjsystem.catjsyxmlapp.CATXmlDefaultNode)iMessage).getContent());

        OutputStream output = uploader.getTarget(null);
        IOException error = null;
        // With no target stream the data is dropped, and uploadDone still runs with a null error.
        // A write failure is caught and passed to uploadDone.
        if(output != null)
        {
            try
            {
                output.write(data);
                output.flush();
            }
            catch(IOException e) {e.printStackTrace(); error = e;}
        }

        uploader.uploadDone(fileName, error);
    }
}
}
