using System;
using System.Collections.Generic;
using System.IO;

namespace FontDoctor
{
    /// <summary>
    /// Holds the font files found by the current scan. Each file is examined with FDFontDiagnose
    /// as it is added, and every FDStatus of the scan gets its own index.
    /// </summary>
    public class DataManager
    {
        public List<FDFontFile> fontFileItems = new List<FDFontFile>();

        /// <summary>
        /// The number of fonts examined, one per FDStatus.
        /// </summary>
        public int totalFonts;

        private FDFontDiagnose fontDiagnose;
        private FDSettings settings = new FDSettings();

        public void addFontFileItem(string filePath)
        {
            if (fontDiagnose == null)
            {
                fontDiagnose = new FDFontDiagnose();
                fontDiagnose.initialize();
            }
            fontDiagnose.doActivation = settings.checkFontActivation;

            FDFontFile fontFile = new FDFontFile();
            fontFile.filePath = filePath;
            fontFile.fontType = getFontType(filePath);

            // A file that yields no status must not take the list the previous file left.
            fontDiagnose.fontStatusList = null;
            fontDiagnose.examineFont(fontFile);
            if (fontDiagnose.fontStatusList != null)
            {
                fontFile.fontStatusList = fontDiagnose.fontStatusList;
            }

            int parentIndex = totalFonts;
            foreach (FDStatus fontStatus in fontFile.fontStatusList)
            {
                fontStatus.parentIndex = parentIndex;
                fontStatus.index = totalFonts;
                totalFonts++;
            }

            fontFileItems.Add(fontFile);
        }

        public void removeAllFontFileItems()
        {
            fontFileItems = new List<FDFontFile>();
            totalFonts = 0;
        }

        private FontType getFontType(string filePath)
        {
            switch (Path.GetExtension(filePath).ToLower())
            {
                case ".ttf":
                    return FontType.TrueType;
                case ".otf":
                    return FontType.OpenType;
                case ".ttc":
                    return FontType.TrueTypeCollection;
                case ".pfa":
                case ".pfb":
                    return FontType.PostScript1;
                case ".pfm":
                    return FontType.Bitmap;
                default:
                    return FontType.Unknown;
            }
        }
    }
}
