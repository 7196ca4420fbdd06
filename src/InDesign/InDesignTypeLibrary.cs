/*
 * Declares the named integer constants the application's scripting interface expects for text,
 * layout, unit, colour and interaction settings. Each enum has int as its underlying type, and
 * every member has an explicit value. No member is zero, so a default-initialised field of any of
 * these types is not a named member. Several names occur in more than one enum with the same
 * value, so a cast between those enums keeps the meaning of those members.
 */
namespace InDesign {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security;

    /// <summary>
    /// Every value in this file is sent to the application as is and must equal the library's
    /// constant.
    /// </summary>
    public enum idCapitalization {
        /// <summary>
        /// The values do not follow the order of the members or any ranking, so compare them only
        /// for equality and never derive one member from another by arithmetic.
        /// </summary>
        idCapToSmallCap = 1664250723,
        idAllCaps = 1634493296,
        /// <summary>
        /// idNormal has the same value, 1852797549, as idPosition.idNormal, so casting this member
        /// to idPosition gives idPosition.idNormal.
        /// </summary>
        idNormal = 1852797549,
        idSmallCaps = 1936548720,
    }

    /// <summary>
    /// idUnassigned is its own named value, not zero, so check for it explicitly rather than for
    /// default(idContentType).
    /// </summary>
    public enum idContentType {
        idGraphicType = 1735553140,
        idTextType = 1952412773,
        idUnassigned = 1970168179,
    }

    public enum idJustification {
        idAwayFromBindingSide = 1633772147,
        /// <summary>
        /// idCenterAlign has the same value, 1667591796, as idVerticalJustification.idCenterAlign,
        /// so a cast between the two enums keeps this member. The other members here have no
        /// counterpart there.
        /// </summary>
        idCenterAlign = 1667591796,
        idCenterJustified = 1667920756,
        idFullyJustified = 1718971500,
        idLeftAlign = 1818584692,
        idLeftJustified = 1818915700,
        idRightAlign = 1919379572,
        idRightJustified = 1919578996,
        idToBindingSide = 1630691955,
    }

    /// <summary>
    /// Each unit is a separate constant with no conversion factor attached, so nothing in this enum
    /// converts a measurement from one unit to another.
    /// </summary>
    public enum idMeasurementUnits {
        idAgates = 2051106676,
        idAmericanPoints = 1514238068,
        idBai = 2051170665,
        idCentimeters = 2053336435,
        idCiceros = 2053335395,
        idCustom = 1131639917,
        idHa = 1516790048,
        idInches = 2053729891,
        idInchesDecimal = 2053729892,
        idMillimeters = 2053991795,
        idMils = 2051893612,
        idPicas = 2054187363,
        idPixels = 2054187384,
        idPoints = 2054188905,
        idQ = 2054255973,
        idU = 2051691808,
    }

    /// <summary>
    /// Eight members here match idSpecialCharacters by name and value: idAutoPageNumber, idEmSpace,
    /// idEndNestedStyle, idEnSpace, idForcedLineBreak, idIndentHereTab, idNonbreakingSpace and
    /// idSectionMarker. Casting any other member is different. For example, idTabs (1380541556)
    /// cast to idSpecialCharacters is not a named member, so Enum.IsDefined returns false for it.
    /// </summary>
    public enum idNestedStyleDelimiters {
        idAnyCharacter = 1380541539,
        idAnyWord = 1380541559,
        idAutoPageNumber = 1396797550,
        idDigits = 1380541540,
        idDropcap = 1380541507,
        idEmSpace = 1397058899,
        idEndNestedStyle = 1396855379,
        idEnSpace = 1397059155,
        idForcedLineBreak = 1397124194,
        idInlineGraphic = 1380541545,
        idIndentHereTab = 1397319796,
        idLetters = 1380541548,
        idNonbreakingSpace = 1397645907,
        idRepeat = 1380545132,
        idSectionMarker = 1400073805,
        idSentence = 1380541555,
        idTabs = 1380541556,
    }

    /// <summary>
    /// Only idNormal also appears in idCapitalization with the same value. Casting any other member
    /// to idCapitalization gives an unnamed value.
    /// </summary>
    public enum idPosition {
        idNormal = 1852797549,
        idOTDenominator = 1884247140,
        idOTNumerator = 1884247150,
        idOTSubscript = 1884247138,
        idOTSuperscript = 1884247155,
        idSubscript = 1935831907,
        idSuperscript = 1936749411,
    }

    public enum idRulerOrigin {
        idPageOrigin = 1380143215,
        idSpineOrigin = 1380143984,
        idSpreadOrigin = 1380143983,
    }

    /// <summary>
    /// The enum is not marked [Flags], so OR-ing two characters together gives no named member.
    /// Each value stands for exactly one character or marker.
    /// </summary>
    public enum idSpecialCharacters {
        idArabicComma = 1396798051,
        idArabicKashida = 1396798059,
        idArabicQuestionMark = 1396797805,
        idArabicSemicolon = 1396798307,
        idAutoPageNumber = 1396797550,
        idBulletCharacter = 1396862068,
        idColumnBreak = 1396927554,
        idCopyrightSymbol = 1396929140,
        idDegreeSymbol = 1396991858,
        idDiscretionaryHyphen = 1396983920,
        idDiscretionaryLineBreak = 1397777484,
        idDottedCircle = 1399092323,
        idDoubleLeftQuote = 1396984945,
        idDoubleRightQuote = 1396986481,
        idDoubleStraightQuote = 1396986737,
        idEllipsisCharacter = 1397518451,
        idEmDash = 1397058884,
        idEmSpace = 1397058899,
        idEndNestedStyle = 1396855379,
        idEnDash = 1397059140,
        idEnSpace = 1397059155,
        idEvenPageBreak = 1397059650,
        idFigureSpace = 1397122899,
        idFixedWidthNonbreakingSpace = 1399746146,
        idFlushSpace = 1397124179,
        idFootnoteSymbol = 1399221837,
        idForcedLineBreak = 1397124194,
        idFrameBreak = 1397125698,
        idHairSpace = 1397256787,
        idHebrewGeresh = 1397253989,
        idHebrewGershayim = 1397254003,
        idHebrewMaqaf = 1397252717,
        idHebrewSofPasuk = 1397252723,
        idIndentHereTab = 1397319796,
        idLeftToRightEmbedding = 1399616101,
        idLeftToRightMark = 1399616109,
        idLeftToRightOverride = 1399616111,
        idNextPageNumber = 1397649518,
        idNonbreakingHyphen = 1397645928,
        idNonbreakingSpace = 1397645907,
        idOddPageBreak = 1397715010,
        idPageBreak = 1397778242,
        idParagraphSymbol = 1397776754,
        idPopDirectionalFormatting = 1399874662,
        idPreviousPageNumber = 1397780590,
        idPunctuationSpace = 1397780051,
        idQuarterSpace = 1397847379,
        idRegisteredTrademark = 1397904493,
        idRightIndentTab = 1397909876,
        idRightToLeftEmbedding = 1400007781,
        idRightToLeftMark = 1400007789,
        idRightToLeftOverride = 1400007791,
        /// <summary>
        /// idSectionMarker and the other delimiter-named members share their values with
        /// idNestedStyleDelimiters, so a value read back as either type can be cast to the other
        /// for these members.
        /// </summary>
        idSectionMarker = 1400073805,
        idSectionSymbol = 1400073811,
        idSingleLeftQuote = 1397967985,
        idSingleRightQuote = 1397969521,
        idSingleStraightQuote = 1397969777,
        idSixthSpace = 1397975379,
        idTextVariable = 1397781622,
        idThinSpace = 1398042195,
        idThirdSpace = 1398040659,
        idTrademarkSymbol = 1398041963,
        idZeroWidthJoiner = 1400534890,
        idZeroWidthNonjoiner = 1397780074,
    }

    public enum idUIColors {
        idBlack = 1765960811,
        idBlue = 1765960821,
        idBrickRed = 1765962340,
        idBrown = 1765962350,
        idBurgundy = 1765962343,
        idCharcoal = 1766025324,
        idCuteTeal = 1766028396,
        idCyan = 1766029678,
        idDarkBlue = 1766089324,
        idDarkGreen = 1766090610,
        idFiesta = 1766222181,
        idGold = 1766288484,
        idGrassGreen = 1766287218,
        idGray = 1766290041,
        idGreen = 1766290030,
        idGridBlue = 1766285932,
        idGridGreen = 1766286439,
        idGridOrange = 1766289266,
        idLavender = 1766618734,
        idLightBlue = 1766613612,
        idLightGray = 1766614898,
        idLightOlive = 1766616940,
        idLipstick = 1766615408,
        idMagenta = 1766680430,
        idOchre = 1766810482,
        idOliveGreen = 1766812790,
        idOrange = 1766814318,
        idPeach = 1766876008,
        idPink = 1766878827,
        idPurple = 1766879856,
        idRed = 1767007588,
        idSulphur = 1767077228,
        idTan = 1767137646,
        idTeal = 1767138668,
        idViolet = 1767271540,
        idWhite = 1767336052,
        idYellow = 1767468151,
    }

    /// <summary>
    /// idInteractWithAll (1699311169) and idInteractWithAlerts (1699311170) differ by one, but that
    /// gap means no ranking, so choose a level by equality.
    /// </summary>
    public enum idUserInteractionLevels {
        idInteractWithAlerts = 1699311170,
        idInteractWithAll = 1699311169,
        idNeverInteract = 1699640946,
    }

    public enum idVerticalJustification {
        idBottomAlign = 1651471469,
        /// <summary>
        /// idCenterAlign matches idJustification.idCenterAlign, but idJustifyAlign (1785951334)
        /// differs from idJustification.idFullyJustified (1718971500), so casting between the two
        /// enums keeps only idCenterAlign.
        /// </summary>
        idCenterAlign = 1667591796,
        idJustifyAlign = 1785951334,
        idTopAlign = 1953460256,
    }
}
