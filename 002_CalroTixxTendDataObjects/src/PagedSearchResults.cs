namespace CalroTix.xTend.DataObjects
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// The results from a paged search.
    /// </summary>
    /// <typeparam name="T">The type of result to be returned.</typeparam>
    [DataContract()]
    [KnownType("DerivedTypes")]
    public class PagedSearchResults<T>
	{
		private List<T> results = new List<T>();

        private static Type[] DerivedTypes()
        {
            return new[] { typeof(PagedSearchResults<T>) };
        }

        /// <summary>
        /// Gets or sets the results.
        /// </summary>
        /// <value>
        /// The results.
        /// </value>
        [DataMember()]
		public List<T> Results
		{
			get { return this.results; }
			set { this.results = value; }
		}

        /// <summary>
        /// Gets the page number.
        /// </summary>
        [DataMember()]
        public int PageNumber { get; internal set; }

        /// <summary>
        /// Gets the size of the page.
        /// </summary>
        [DataMember()]
        public int PageSize { get; internal set; }

        /// <summary>
        /// Gets the calculated total number of pages based on the input page size.
        /// </summary>
        [DataMember()]
        public int TotalPages { get; internal set; }

        /// <summary>
        /// Gets the total number of records.
        /// </summary>
        [DataMember()]
        public int TotalRecords { get; internal set; }
	}
}
