/*
 * Converts a menu model into nested XML for the client and finds a default command. renderMenu
 * walks the model recursively, emitting Separator, Item and nested Menu elements. findFirstItem
 * walks the same structure depth first and returns the first plain item. Both pass the context
 * object through to every model query.
 */
using System;
using java.util;
using com.ms.vjsharp.lang;
using java.lang;
using com.quavanex.catjsystem;
using com.quavanex.catjdialog.catjdpublic;

namespace com.quavanex.catjdialog.catjdgxml
{
public class CATXMLMenuModelHelper
{
    // Create a new XML node describing the menu iMenu and its submenu (in a recursive manner)
    public static CATXMLNode renderMenu(CATMenuModel menu, String menuID, Object ctx)
    {
        CATXMLNode eventNode = new CATXMLNode("Menu");
        // A null menuID means the top-level menu, whose Menu element gets no ID, Label or Img
        // attribute.
        if(menuID != null)
        {
            eventNode.setAttr("ID"   , menuID);
            eventNode.setAttr("Label", menu.getItemLabel(menuID, ctx));

            String icon = menu.getItemIcon(menuID, ctx);
            if (icon != null)
            {
                eventNode.setAttr("Img" , icon);
            }
        }

        Enumeration enumItems = menu.getItems(menuID, ctx);
        // A menu with no items yields null, even though its attributes were already set. The check
        // in the submenu branch below therefore leaves empty submenus out.
        if (enumItems == null || !enumItems.hasMoreElements())
        {
            return null;
        }

        while(enumItems.hasMoreElements())
        {
            String itemAsString = (String) enumItems.nextElement();

            // Items equal to the $$$separator$$$ marker are emitted as separators rather than as
            // item IDs.
            if(itemAsString.Equals("$$$separator$$$"))
            {
                CATXMLNode itemNode = new CATXMLNode("Separator");
                itemNode.setAttr("b", "b"); 
                eventNode.addNode(itemNode);
            }
            else if (menu.isSubMenu(itemAsString, ctx))
            {
                CATXMLNode subMenu = renderMenu(menu, itemAsString, ctx);
                if (subMenu != null)
                {
                    eventNode.addNode(subMenu);
                }
            }
            else
            {
                CATXMLNode itemNode = new CATXMLNode("Item");
                itemNode.setAttr("ID", itemAsString);
                itemNode.setAttr("Label", menu.getItemLabel(itemAsString, ctx));

                String icon = menu.getItemIcon(itemAsString, ctx);
                if (icon != null)
                {
                    itemNode.setAttr("Img" , icon);
                }

                if (menu.isCheckBox(itemAsString, ctx))
                {
                    // Check is set only on checkbox items, as true or false.
                    itemNode.setAttr("Check", !menu.isChecked(itemAsString, ctx) ? "false" : "true");
                }

                // Enable is written only as false, and only when the model implements
                // CATMenuModelDisabledEx; all other items carry no Enable attribute.
                if (menu is CATMenuModelDisabledEx)
                {
                    if(((CATMenuModelDisabledEx)menu).isDisabled(itemAsString, ctx))
                    {
                        itemNode.setAttr("Enable", "false");
                    }
                }

                eventNode.addNode(itemNode);
            }
        }

        return eventNode;
    }

    // Return the first non-submenu item of the specified menu, or null if nothing is found
    public static String findFirstItem(CATMenuModel menu, String menuID, Object ctx)
    {
        // This method expects getItems to return an enumeration rather than null.
        Enumeration enumItems = menu.getItems(menuID, ctx);
        while(enumItems.hasMoreElements())
        {
            String itemAsString = (String) enumItems.nextElement();

            if(itemAsString.Equals("$$$separator$$$"))
            {
            }
            else if (menu.isSubMenu(itemAsString, ctx))
            {
                // An empty submenu returns null, and the search continues with the next sibling.
                // Example: the items [separator, a submenu with no plain items, Save] return Save.
                String childID = findFirstItem(menu, itemAsString, ctx);
				if (childID != null)
				{
					return childID;
				}
            }
            else
            {
                return itemAsString;
            }
        }
        return null;
    }
}

}
