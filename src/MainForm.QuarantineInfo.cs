/*
 * Builds the multi-line description shown for one quarantined font from its property dictionary:
 * file name, font type name, PostScript name and the quarantine source path, with a blank line
 * between fields.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace FontDoctor
{
    public partial class MainForm : System.Windows.Forms.Form
    {

        private string getQuarantineInfoText(Dictionary<string, dynamic> fontDict)
        {
            // The values are dynamic, so "fontType" must hold a FontType at runtime, and any
            // absent key throws KeyNotFoundException.
            FontType ft = fontDict["fontType"];
            string ftName = getFontTypeName(ft);
            string quarantineInfoText = "";
            // PostScript1 fonts get no Style line, so their dictionaries need no "fontStyle"
            // entry.
            if (ft == FontType.PostScript1)
                quarantineInfoText = "File Name: " + Path.GetFileName(fontDict["originalFilePath"]) + Environment.NewLine + Environment.NewLine +
                    "Font Type: " + ftName + Environment.NewLine + Environment.NewLine +
                    "PostScript Name: " + fontDict["psName"] + Environment.NewLine + Environment.NewLine +
                    "Quarantined From: " + fontDict["originalFilePath"];
            else
                quarantineInfoText = "File Name: " + Path.GetFileName(fontDict["originalFilePath"]) + Environment.NewLine + Environment.NewLine +
                    "Font Type: " + ftName + Environment.NewLine + Environment.NewLine +
                    "Style: " + fontDict["fontStyle"] + Environment.NewLine + Environment.NewLine + 
                    "PostScript Name: " + fontDict["psName"] + Environment.NewLine + Environment.NewLine +
                    "Quarantined From: " + fontDict["originalFilePath"];
            return quarantineInfoText;
        }
    }
}
