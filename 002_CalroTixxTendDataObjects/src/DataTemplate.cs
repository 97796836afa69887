/*
 * Serializable template that groups data sources, charts and reports under a Guid id and a name.
 * Each collection follows one pattern: a private field that starts as an empty list, an internal
 * list property marked for serialization under the public name, and a public IEnumerable getter
 * over that same field. The serializer can therefore replace a whole list, while outside callers
 * only enumerate it.
 */
namespace CalroTix.xTend.DataObjects
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract()]
    public class DataTemplate
    {
        [DataMember()]
        public Guid Id { get; internal set; }

        [DataMember()]
        public string Name { get; internal set; }

        [DataMember(Name="DataSources")]
        internal List<DataSource> DataSourcesList
        {
            get { return dataSourcesList; }
            set { dataSourcesList = value; }
        }

        private List<DataSource> dataSourcesList = new List<DataSource>();
        public IEnumerable<DataSource> DataSources
        {
            get { return dataSourcesList; }
        }

        [DataMember(Name="Charts")]
        internal List<Chart> ChartsList
        {
            get { return chartsList; }
            set { chartsList = value; }
        }

        private List<Chart> chartsList = new List<Chart>();
        public IEnumerable<Chart> Charts
        {
            get { return chartsList; }
        }

        [DataMember(Name="Reports")]
        internal List<Report> ReportsList
        {
            get { return reportsList; }
            set { reportsList = value; }
        }

        private List<Report> reportsList = new List<Report>();
        public IEnumerable<Report> Reports
        {
            get { return reportsList; }
        }
    }
}
