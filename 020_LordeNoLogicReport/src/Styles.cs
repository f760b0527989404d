/*
 * Declares a holder for the NPOI cell styles a report uses, plus small enums naming alignment,
 * border, font weight and font or cell-colour variants. Styles itself contains no logic. Every
 * field is a public, mutable ICellStyle or ICellStyle array with no initializer, so each starts
 * null and stays null until something assigns it. Because the fields are public and not readonly,
 * any code holding the same Styles instance sees a reassignment at once. The enums carry no
 * explicit values, so their underlying numbers follow declaration order starting from zero.
 */
using LordeNo.Localization;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;

namespace LordeNo.Logic.Report
{
    /// <summary>
    /// NPOI cell styles belong to the workbook that created them, so a filled Styles instance is
    /// tied to that one workbook.
    /// </summary>
    public class Styles
    {
        /// <summary>
        /// These are single styles for header and table cells; reading one before it is assigned
        /// yields null.
        /// </summary>
        public ICellStyle HeaderHeadline;
        public ICellStyle HeaderItemDecr;
        public ICellStyle HeaderItems;
        public ICellStyle TableHeadline;
        public ICellStyle TableColHeader;
        public ICellStyle TableColHeaderBold;
        public ICellStyle TableColHeaderCenter;
        public ICellStyle TableColHeaderCenterWrap;
        public ICellStyle TableItem;
        public ICellStyle TableItemDifference;
        public ICellStyle TableItemItalic;
        public ICellStyle TableItemItalicDifference;
        public ICellStyle TableItemBold;
        public ICellStyle TableItemBoldCenter;
        public ICellStyle TableItemCenter;
        public ICellStyle TableItemCenterWrap;
        public ICellStyle TableItemCenterWrapDifference;
        public ICellStyle TableItemCenterDifference;
        public ICellStyle TableItemCenterLink;
        public ICellStyle TableItemCenterLinkDifference;
        public ICellStyle TableItemWrap;
        public ICellStyle TableItemBlue;
        public ICellStyle PicturePlaceHolder;
        public ICellStyle TableItemNa;
        public ICellStyle TableItemFail;

        public ICellStyle TableItemErrorBitsSet;
        public ICellStyle TableItemGPPBitSet;

        /// <summary>
        /// The positive oversize group mirrors the negative group field for field: plain, bold,
        /// difference, three quality colours each with a bold form, and header items.
        /// </summary>
        public ICellStyle TableItemPositiveOversize;
        public ICellStyle TableItemPositiveOversizeBold;
        public ICellStyle TableItemPositiveOversizeDifference;
        public ICellStyle TableItemPositiveOversizeQualityGreen;
        public ICellStyle TableItemPositiveOversizeQualityGreenBold;
        public ICellStyle TableItemPositiveOversizeQualityYellow;
        public ICellStyle TableItemPositiveOversizeQualityYellowBold;
        public ICellStyle TableItemPositiveOversizeQualityRed;
        public ICellStyle TableItemPositiveOversizeQualityRedBold;
        public ICellStyle HeaderItemsPositiveOversize;

        public ICellStyle TableItemNegativeOversize;
        public ICellStyle TableItemNegativeOversizeBold;
        public ICellStyle TableItemNegativeOversizeDifference;
        public ICellStyle TableItemNegativeOversizeQualityGreen;
        public ICellStyle TableItemNegativeOversizeQualityGreenBold;
        public ICellStyle TableItemNegativeOversizeQualityYellow;
        public ICellStyle TableItemNegativeOversizeQualityYellowBold;
        public ICellStyle TableItemNegativeOversizeQualityRed;
        public ICellStyle TableItemNegativeOversizeQualityRedBold;
        public ICellStyle HeaderItemsNegativeOversize;
        public ICellStyle KFactorInvOversize;
        public ICellStyle KFactorOversize;

        public ICellStyle TableItemRawDataDateTimeFf;
        public ICellStyle TableItemRawDataDateTime;

        public ICellStyle TableLegend;

        /// <summary>
        /// Each array field holds several styles of one kind. The class fixes neither the array's
        /// length nor what an index means, and each array starts null, not empty.
        /// </summary>
        public ICellStyle[] HeaderItemsArray;
        public ICellStyle[] TableItemNumberArray;
        public ICellStyle[] TableItemNumberBoldArray;
        public ICellStyle[] TableItemNumberDifferenceArray;
        public ICellStyle[] TableItemPercentArray;
        public ICellStyle[] TableItemPercentBoldArray;
        public ICellStyle[] TableItemPercentDifferenceArray;

        /// <summary>
        /// The quality arrays come in green, yellow and red, each for number and for percent, and
        /// each with a bold form, giving twelve arrays in total.
        /// </summary>
        public ICellStyle[] TableItemNumberQualityGreenArray;
        public ICellStyle[] TableItemNumberQualityGreenBoldArray;
        public ICellStyle[] TableItemPercentQualityGreenArray;
        public ICellStyle[] TableItemPercentQualityGreenBoldArray;
        public ICellStyle[] TableItemNumberQualityYellowArray;
        public ICellStyle[] TableItemNumberQualityYellowBoldArray;
        public ICellStyle[] TableItemPercentQualityYellowArray;
        public ICellStyle[] TableItemPercentQualityYellowBoldArray;
        public ICellStyle[] TableItemNumberQualityRedArray;
        public ICellStyle[] TableItemNumberQualityRedBoldArray;
        public ICellStyle[] TableItemPercentQualityRedArray;
        public ICellStyle[] TableItemPercentQualityRedBoldArray;

        public ICellStyle[] FreqFullItemsArray;
        public ICellStyle[] KFactorArray;
        public ICellStyle[] KFactorInvArray;
    }

    /// <summary>
    /// Each Alignment value joins a horizontal and a vertical placement in one member, such as
    /// LeftCenterWrap, so only the seven listed combinations can be expressed.
    /// </summary>
    public enum Alignment
    {
        LeftBottom,
        LeftBottomWrap,
        CenterBottom,
        CenterBottomWrap,
        RightBottom,
        LeftCenterWrap,
        CenterCenter
    }

    /// <summary>
    /// No is the first member, so it is also default(Border), the value 0.
    /// </summary>
    public enum Border
    {
        No,
        Underline,
        Full,
        DashedBlue
    }

    /// <summary>
    /// Italic is an alternative to Bold here, so a single value cannot express bold italic.
    /// </summary>
    public enum Weight
    {
        Normal,
        Bold,
        Italic
    }

    /// <summary>
    /// Each Cell member combines a font size with a colour or cell fill in one name. As with the
    /// other enums, inserting a member in the middle shifts the numbers of all the members after
    /// it.
    /// </summary>
    public enum Cell
    {
        Arial11,
        Arial9,
        Arial8,
        Arial8GreyCell,
        Arial7,
        Arial7Grey,
        Arial7Blue,
        Arial7DarkRed,
        Arial7Orange,
        Arial7DarkGreyCell,
        Arial7GreenCell,
        Arial7YellowCell,
        Arial7RedCell,
        Arial7DarkRedCell
    }
}
