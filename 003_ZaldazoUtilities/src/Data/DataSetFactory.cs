/*
 * Builds a DataSet from two XML strings by reading the schema first and then the data into the
 * tables it defines. Both parsers prohibit DTDs and have no resolver, and any failure is logged
 * and replaced by a generic exception.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;
using Zaldazo.Utilities.Logging;

namespace Zaldazo.Utilities.Data
{
    internal class DataSetFactory
    {
        public static DataSet Create(string schemaXml, string dataXml)
        {
            // These start as null so the finally block can tell which readers were created before
            // a failure.
            XmlTextReader dataXmlReader = null;
            XmlTextReader schemaXmlReader = null;
            DataSet ds = new DataSet();
            try
            {
                StringReader dataReader = new StringReader(dataXml);
                StringReader schemaReader = new StringReader(schemaXml);
                dataXmlReader = new XmlTextReader(dataReader);
                // With DTDs prohibited and the resolver cleared, no external entities or documents
                // are fetched while parsing.
                dataXmlReader.DtdProcessing = DtdProcessing.Prohibit;
                dataXmlReader.XmlResolver = null;
                schemaXmlReader = new XmlTextReader(schemaReader);
                schemaXmlReader.DtdProcessing = DtdProcessing.Prohibit;
                schemaXmlReader.XmlResolver = null;
                // The schema must come first; with no schema loaded, ReadXml would infer the
                // tables and columns from the data.
                ds.ReadXmlSchema(schemaXmlReader);
                ds.ReadXml(dataXmlReader);
            }
            catch (Exception exc)
            {
                AppLog.Error(exc);
                // The original exception is logged but not attached, so callers only get this
                // message.
                throw new Exception("Failed to create a dataset from xml");
            }
            finally
            {
                if (dataXmlReader != null)
                {
                    dataXmlReader.Close();
                }
                if (schemaXmlReader != null)
                {
                    schemaXmlReader.Close();
                }
            }
            return ds;
        }
    }

}
