/*
 * Defines the fixed value sets for requisition state and kind, Canadian province codes, personal
 * titles and marital status.
 */
using System;

namespace Belvevel.Models
{
    public enum RequisitionStatus
    {
        /// <summary>
        /// Draft is 0, so an unset RequisitionStatus reads as Draft, and reordering members changes
        /// their numeric values.
        /// </summary>
        Draft,
        Submitted,
        Processing,
        Completed
    }

    public enum RequisitionType
    {
        TPS,
        Other
    }

    public enum Province
    {
        AB,
        BC,
        NB,
        NL,
        NU,
        NT,
        NS,
        MB,
        PE,
        SK,
        ON,
        QC,
        YT
    }

    public enum Title
    {
        Mr,
        Mrs,
        Miss,
        Ms,
        Sir,
        Dr
    }

    public enum MaritalStatus
    {
        Married,
        Single,
        Divorced,
        Seperated,
        Widowed
    }
}
