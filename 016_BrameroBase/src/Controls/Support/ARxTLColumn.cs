namespace Bramero.Base.Controls.Support
{
    /// <summary>A column of the ARxTLine timeline control.</summary>
    public partial class ARxTLColumn
    {
        /// <summary>The role of a form field in the timeline; stored by number (VS_FormFields.TLType).</summary>
        public enum eTLineFieldType
        {
            NONE = 0,
            ITEM_DATEFROM = 1,
            ITEM_DATETO = 2,
            ITEM_DESCRIPTION = 3,
            COLUMN_EXTERNAL = 4,
            COLUMN_INTERNAL = 5,
            ITEM_BACKCOLOR = 6,
            ITEM_BACKCOLORSTART = 7,
            ITEM_BACKCOLORSTOP = 8,
            ITEM_RESOURCEID = 9,
            ITEM_ALLOWDELETE = 10,
            ITEM_ALLOWMOVE = 11,
            ITEM_ALLOWRESIZE = 12,
            ITEM_DURATION_BACKCOLOR = 13,
            ITEM_TOOLTIP = 14,
            ITEM_TEXT = 15,
            ITEM_ALLOWEDIT = 16
        }
    }
}
