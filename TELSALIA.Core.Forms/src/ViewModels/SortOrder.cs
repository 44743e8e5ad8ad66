/*
 * Sort directions, where each value's Description attribute holds its display label.
 */
using System.ComponentModel;

namespace TELSALIA.Core.Forms.ViewModels
{
    public enum SortOrder
    {
        [Description("Keine")]
        None,
        [Description("Aufsteigend")]
        Ascending,
        [Description("Absteigend")]
        Descending,
    }
}
