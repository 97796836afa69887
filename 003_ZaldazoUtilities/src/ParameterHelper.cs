/*
 * Keeps an in-memory XML document of Parameter elements, each holding a name attribute and text,
 * under one root element. The root can also carry token and dsn attributes. A helper starts either
 * with an empty Parameters root or with loaded text, falling back to an empty root if loading
 * fails. Add, GetAt and ToString all work through the current root, and xml returns the whole
 * document as text.
 */
using System;
using System.Xml;

namespace Zaldazo.Utilities
{
    class ParameterHelper
    {
        #region Private Variable

        /// <summary>
        /// The element that Add appends to and that token and dsn set attributes on; Load replaces
        /// it with whatever element the loaded text has as its root.
        /// </summary>
        private XmlElement root;
        private XmlDocument parameters;

        #endregion

        #region Public Constructor

        public ParameterHelper()
        {
            parameters = new XmlDocument();
            root = parameters.CreateElement("Parameters");
            parameters.AppendChild(root);
        }

        public ParameterHelper(string parameterDocument)
        {
            try
            {
                parameters = new XmlDocument();
                Load(parameterDocument);
            }
            catch
            {
                // Text that does not load leaves an empty parameter list, as the other constructor
                // makes, so Add, token and dsn still work.
                Clear();
            }
        }
        #endregion

        #region Helper methods

        /// <summary>
        /// Searches only the root's direct children, with exact case-sensitive names; a null name
        /// is matched as "".
        /// </summary>
        private XmlElement FindParameter(string name)
        {
            string wanted = name ?? "";
            foreach (XmlNode node in root.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                if (element != null && element.Name == "Parameter" && element.HasAttribute("name") && element.GetAttribute("name") == wanted)
                {
                    return element;
                }
            }
            return null;
        }

        public string GetAt(string name)
        {
            // A missing name makes FindParameter return null, and the resulting exception is
            // caught, so "" comes back.
            string s = "";
            try
            {
                XmlElement el = FindParameter(name);
                s = el.InnerText;
                // When an element has markup but no text, such as an empty child element, the
                // inner XML is returned instead.
                if (el.InnerText.Length == 0 && el.InnerXml.Length > 0)
                {
                    s = el.InnerXml.ToString();
                }
            }
            catch
            { }
            return s;
        }

        public void Load(string parameterXml)
        {
            // With no resolver, external references in the text are not fetched while loading.
            parameters.XmlResolver = null;
            parameters.LoadXml(parameterXml);
            root = parameters.DocumentElement;
        }

        public void Clear()
        {
            parameters = null;
            parameters = new XmlDocument();

            root = parameters.CreateElement("Parameters");
            parameters.AppendChild(root);
        }
        
        public string xml()
        {
            return parameters.OuterXml;
        }

        #endregion

        #region Standard properties

        public void Add(string name, object parameterValue)
        {
            XmlElement el = FindParameter(name);
            if (el == null)
            {
                // An existing name is updated in place, so names stay unique among the root's
                // children.
                el = parameters.CreateElement("Parameter");
                root.AppendChild(el);
            }

            if (el != null)
            {
                el.SetAttribute("name", name);
                // Convert.ToString turns null into "", so a null value stores empty text.
                el.InnerText = Convert.ToString(parameterValue);
            }
        }
        
        public void token(string token)
        {
            try
            {
                root.SetAttribute("token", token);
            }
            catch { }
        }

        public void dsn(string dsn)
        {
            try
            {
                root.SetAttribute("dsn", dsn);
            }
            catch { }
        }
        
        public override string ToString()
        {
                string rpt = "";
                try
                {
                    // "//Parameter" searches the whole document, including nested elements that
                    // FindParameter never sees. A matched element without a name attribute throws,
                    // and the error text then replaces the entire report.
                    XmlNodeList xnl = root.SelectNodes("//Parameter");
                    for (int i = 0; i < xnl.Count; i++)
                    {
                        XmlElement element = (XmlElement)xnl[i];
                        rpt += "Parameter: " + element.Attributes.GetNamedItem("name").InnerText + ", value = " + element.InnerText + "\n";
                    }
                }
                catch
                {
                    rpt = "Error, unable to describe param as string";
                }

                return rpt;
            }
            

        #endregion
    }
}
