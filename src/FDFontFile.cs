namespace FontDoctor
{
    using System;
    using System.Collections.Generic;

    public enum FontType
    {
        TrueType = 0,
        TrueTypeCollection = 1,
        PostScript1 = 2,
        OpenTypeCFF = 3,
        UnknownButScanable = 4,
        Unknown = 5,
        Bitmap = 6,
        OpenType = OpenTypeCFF
    }

    public enum DiagnosisType
    {
        FILES_HAVE_NO_ERROR,

        WARNING_INVALID_FVAR_OFFSET,        // Fixable, but user may want to know.
        INVALID_FVAR_OFFSET,
        INVALID_INSTANCE_COUNT_OFFSET,      // Not fixable, but appears to be harmless.
        INVALID_INSTANCE_COUNT,
        INVALID_INSTANCE_OFFSET,            // Structure not exactly as spec says, but files seems to layout correctly.
        INVALID_GLYPHS_PTR_OFFSET,
        INVALID_GLYPHS_SIZE,
        INVALID_FONT_VERSION,
        INVALID_GSUB_OFFSET,
        INVALID_GPOS_OFFSET,
        MISSING_VERSION_STRING_PREFIX,

        INVALID_INDEX_TO_LOC_OFFSET,        // Was Unverifiable_Bad_indexToLocOffset
        NAME_VALUES_ARE_NOT_EQUAL,          // Was Unverifiable_nameValuesAreNotEqual
        MISSING_PROTECTION_BIT_FIELD,
        INVALID_MACSTYLE_BIT_FIELD,
        CHECKSUM_MISMATCH,
        INVALID_STRING_OFFSET,

        INVALID_LOCA_TABLE,
        INVALID_GLYPH_COUNT,

        // Diagnosis codes stored in FDStatus.fontErrors.
        kFileStructure = 0,
        kMissingBitmaps = 1,
        kMissingPostscripts = 2,
        kDuplicateFonts = 3,
        kFileAccess,
        kTotalTestCount,
        kBadFileStructure = kFileStructure,
        kAtmIssues = kFileAccess
    };

    /// <summary>
    /// One font file found by a scan, with one FDStatus per font it holds.
    /// </summary>
    public class FDFontFile
    {
        public string filePath;
        public FontType fontType;
        public List<FDStatus> fontStatusList = new List<FDStatus>();
        public bool fileMovedToQuarantine;
    }

    /// <summary>
    /// Per-font diagnosis record. fontErrors holds DiagnosisType codes as uint values. hasErrors
    /// pairs position i of fixedErrors with position i of fontErrors, where a 0 in fixedErrors
    /// means not fixed.
    /// </summary>
    public class FDStatus
    {
        public int parentIndex;                 // For TTC sub-fonts, this is the zero-based index of this font's first font file.
        public int index;                       // TTC sub-fonts have their own index, which they can give to file APIs that take index.
        public string fontPath;                 // Font path.
        public string fontName;                 // Font Name
        public string familyName;               // Family Name
        public string PSname;                   // postScript Name
        public string PS533name;                // postScript Name that conforms to 5.3.3 spec
        public FontType fontType;               // Type of font. i.e. TrueType, OpenType, etc...
        public string fontStyle;                // Font style.  i.e. Bold, Italic, Plain, etc...
        public string fontFoundry;              // Font Foundry/Designer/Publisher
        public long fontVersion;                // Font Version
        public int fontSize;                    // Font size for fonts with a single defined size
        public int fontID;                      // Numeric font ID used internally by font report class

        public bool movedToQuarantine;          // Hasn't been moved yet.
        public bool movedSisterToQuarantine;    // Hasn't been moved yet.
        public string movedToQuarantineErrorInfo;// If there was an error in moving this sub-font to quarantine.
        public bool movedToLibrary;             // If font was moved to Library
        public bool movedSisterToLibrary;       // If font was moved to Library
        public string movedToLibraryErrorInfo;  // If there is an error in moving font to library
        public bool copiedToLibrary;            // If font was copied to Library
        public bool copiedSisterToLibrary;      // If font was copied to library
        public string copiedToLibraryErrorInfo; // If there is an error in moving font to library
        /// <summary>
        /// Records a diagnosis once. A code already in fontErrors is ignored, so diagnosing the
        /// same problem again never adds a second entry. The diagnosis checks run on threads of
        /// their own, so the list is changed under its lock.
        /// </summary>
        public void setFontError(DiagnosisType error)
        {
            lock (fontErrors)
            {
                if (fontErrors.Count > 0)
                {
                    // test if error is in list
                    if (fontErrors.IndexOf((uint)error) == -1)
                    {
                        fontErrors.Add((uint)error);
                    }
                }
                else
                {
                    fontErrors.Add((uint)error);
                }
            }
        }

        /// <summary>
        /// Appends the fix code only if it is not already present. It always goes at the end of the
        /// list, not at a chosen position.
        /// </summary>
        public void setFixedError(DiagnosisType error)
        {
            if (fixedErrors != null)
            {
                uint fixed_error = (uint)error;
                if (fixedErrors.IndexOf(fixed_error) == -1)
                {
                    fixedErrors.Add(fixed_error);
                }
            }
        }

        public void setFixedErrorMessage(string fixedErrorMessage)
        {
            if (fixedErrorMessages != null)
            {
                if (fixedErrorMessages.IndexOf(fixedErrorMessage) == -1)
                {
                    fixedErrorMessages.Add(fixedErrorMessage);
                }
            }
        }

        /// <summary>
        /// Each new info string also appends a 0 (not fixed) to fixedErrors and an empty message,
        /// so those lists grow in step with fontErrorsInfo. A duplicate string adds nothing to any
        /// of the three lists.
        /// </summary>
        public void setFontErrorInfo(string infoString)
        {
            if (fontErrorsInfo != null)
            {
                // test if error is in list
                if (fontErrorsInfo.IndexOf(infoString) == -1)
                {
                    fontErrorsInfo.Add(infoString);
                    fixedErrors.Add(0); // DiagnosisType.FILES_HAVE_NO_ERROR
                    fixedErrorMessages.Add("");
                }
            }
        }

        /// <summary>
        /// Sister flags are not considered; only this font's own move or copy counts.
        /// </summary>
        public bool copiedOrMoved()
        {
            return movedToLibrary || movedToQuarantine || copiedToLibrary;
        }

        /// <summary>
        /// A font counts as having errors only when one of the first fontErrors.Count entries of
        /// fixedErrors is still 0. With two errors, fixedErrors [3, 0] gives true and [3, 7] gives
        /// false. No errors gives false. fixedErrors must hold at least fontErrors.Count entries,
        /// or the indexing throws ArgumentOutOfRangeException.
        /// </summary>
        public bool hasErrors()
        {
            bool result = fontErrors.Count > 0;
            if (result)
            {
                bool allFixed = true;
                for (int i = 0; i < fontErrors.Count; i++)
                {
                    if (fixedErrors[i] == (uint)DiagnosisType.FILES_HAVE_NO_ERROR)
                    {
                        allFixed = false;
                        break;
                    }
                }

                if (allFixed)
                {
                    result = false;
                }
            }

            return result;
        }

        public List<uint> fontErrors = new List<uint>();
        public List<string> fontErrorsInfo = new List<string>();
        public List<uint> fixedErrors = new List<uint>();
        public List<string> fixedErrorMessages = new List<string>();

    }

}
