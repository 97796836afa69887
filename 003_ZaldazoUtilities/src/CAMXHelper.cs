/*
 * Builds small XML messages as strings for tracking boards on a line: a session start that names a
 * job and a model assignment, and transfer-in and transfer-out events for a barcode. Each method
 * creates a new XmlDocument with a DataContainer root, adds elements and returns OuterXml, so
 * calls share no state and can be made in any order. Lane is always written as 1, and so is zone
 * where it appears. The component plumbing only manages an empty container for disposal.
 */
using System;
using System.ComponentModel;
using System.IO.Compression;
using System.Xml;
using System.Security.Cryptography;

namespace Zaldazo.Utilities
{
    class CamxHelper : System.ComponentModel.Component
    {
        private System.ComponentModel.Container components;

        public CamxHelper(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        public CamxHelper()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        public String StartSession(long jobId, long modelAssignId)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement tmp;
            XmlElement parent;

            //Craft XML camx message here
            tmp = doc.CreateElement("DataContainer");
            doc.AppendChild(tmp);
            parent = tmp;

            tmp = doc.CreateElement("ProcessSessionStart");
            // The UTC time is written through Convert.ToString, so its text follows the current
            // culture's default date format; sessionId is a new GUID on every call.
            tmp.SetAttribute("dateTime", Convert.ToString(DateTime.UtcNow));
            tmp.SetAttribute("sessionId", System.Guid.NewGuid().ToString());
            parent.AppendChild(tmp);

            // parent now points at ProcessSessionStart, so Product and Entity are both appended
            // under it rather than under the root.
            parent = tmp;
            tmp = doc.CreateElement("Product");
            tmp.SetAttribute("jobId", Convert.ToString(jobId));
            parent.AppendChild(tmp);

            tmp = doc.CreateElement("Entity");
            tmp.SetAttribute("modelAssignId", Convert.ToString(modelAssignId));
            parent.AppendChild(tmp);
            return doc.OuterXml;
        }

        public String TransferOut(String barcode, String dateTime)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement tmp;
            XmlElement parent;

            tmp = doc.CreateElement("DataContainer");
            doc.AppendChild(tmp);
            parent = tmp;

            tmp = doc.CreateElement("ItemTransferOut");
            tmp.SetAttribute("dateTime", dateTime);
            tmp.SetAttribute("itemInstanceId", barcode);
            tmp.SetAttribute("laneId", "1");
            parent.AppendChild(tmp);
            return doc.OuterXml;
        }

        public String TransferIn(String barcode, String dateTime)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement tmp;
            XmlElement parent;

            tmp = doc.CreateElement("DataContainer");
            doc.AppendChild(tmp);
            parent = tmp;

            // The barcode read and the transfer-in are written as sibling events in one container,
            // and both carry the caller's dateTime string exactly as given.
            tmp = doc.CreateElement("ItemIdentifierRead");
            tmp.SetAttribute("dateTime", dateTime);
            tmp.SetAttribute("itemInstanceId", barcode);
            tmp.SetAttribute("laneId", "1");
            tmp.SetAttribute("zoneId", "1");
            parent.AppendChild(tmp);

            tmp = doc.CreateElement("ItemTransferIn");
            tmp.SetAttribute("dateTime", dateTime);
            tmp.SetAttribute("itemInstanceId", barcode);
            tmp.SetAttribute("laneId", "1");
            parent.AppendChild(tmp);

            return doc.OuterXml;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
