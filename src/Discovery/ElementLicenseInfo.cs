/*
 * Immutable license figures for one kind of element: the managed count now, the count after an
 * import and the allowed maximum. The constructor rejects null or empty names and negative counts,
 * and two computed properties report how far each count goes over the maximum, never below zero.
 */
namespace ValteMex.Orion.Core.Models.Discovery
{
    using System;

    /// <summary>
    /// Element license info
    /// </summary>
    public class ElementLicenseInfo
    {
        /// <summary>
        /// Element name
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Element count
        /// </summary>
        public int Count { get; private set; }

        /// <summary>
        /// Element maximal count
        /// </summary>
        public int MaxCount { get; private set; }

        /// <summary>
        /// Already managed elements count
        /// </summary>
        public int ManagedCount { get; private set; }

        /// <summary>
        /// Gets count exceeded by
        /// </summary>
        public int ExceededBy
        {
            get
            {
                // Compares the count after import: Count 120 with MaxCount 100 gives 20, while
                // Count 80 gives 0 rather than -20.
                if (this.Count > this.MaxCount)
                {
                    return this.Count - this.MaxCount;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Gets count exceeded by already added elements
        /// </summary>
        public int ExceededByAlready
        {
            get
            {
                // Same test on the current managed count: ManagedCount 105 and MaxCount 100 give 5
                // even before any import.
                if (this.ManagedCount > this.MaxCount)
                {
                    return this.ManagedCount - this.MaxCount;
                }
                else
                {
                    return 0;
                }
            }
        }

        public ElementLicenseInfo(string name, int managedCount, int countAfterImport, int maxCount)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            // Only null and empty names are refused; a name made of spaces passes.
            if (name == string.Empty)
            {
                throw new ArgumentException("name is empty");
            }

            if (managedCount < 0)
            {
                throw new ArgumentException("managed count is less than zero");
            }

            if (countAfterImport < 0)
            {
                throw new ArgumentException("count is less than zero");
            }

            if (maxCount < 0)
            {
                throw new ArgumentException("maximal count is less than zero");
            }

            // No check ties countAfterImport to managedCount, so a count after import below the
            // managed count is accepted.
            this.Name = name;
            this.ManagedCount = managedCount;
            this.Count = countAfterImport;
            this.MaxCount = maxCount;
        }
    }
}
