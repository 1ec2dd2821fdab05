/*
 * A plain model of an expanded limitation: its IDs and type, the owning entity's ID and type, the
 * definition text, a where clause and a table name.
 */
namespace ValteMex.Orion.Core.Models.Limitations
{
    public class ExpandedLimitation
    {
        public int ExpandedLimitationID { get; set; }

        public int LimitationID { get; set; }

        public int LimitationTypeID { get; set; }

        public int OwnerEntityID { get; set; }

        public string OwnerEntityType { get; set; }

        public string Definition { get; set; }

        public string WhereClause { get; set; }

        public string TableName { get; set; }
    }
}
