using System.ComponentModel;

namespace Zaldazo.Utilities.ECAD
{
    /// <summary>
    /// File type
    /// </summary>
    public enum ECADFileType
    {
        /// <summary>
        /// Unknown
        /// </summary>
        [Description("Unknown")]
        UNKNOWN = 0,

        /// <summary>
        /// GENCAD
        /// </summary>
        [Description(@"GENCAD")]
        GENCAD,

        /// <summary>
        /// Mentor Graphics
        /// </summary>
        [Description(@"Mentor Graphics")]
        MENTOR,

        /// <summary>
        /// PADS PowerPCB/Perform/Works
        /// </summary>
        [Description(@"PADS PowerPCB/Perform/Works")]
        PADS,

        /// <summary>
        /// Valor ODB++
        /// </summary>
        [Description(@"Valor ODB++")]
        ODB,

        /// <summary>
        /// ODB++(X)
        /// </summary>
        [Description(@"ODB++(X)")]
        ODBX,

        /// <summary>
        /// Zuken CADIF
        /// </summary>
        [Description(@"Zuken CADIF")]
        CADIF,

        /// <summary>
        /// Accel EDA/P-CAD/Tango
        /// </summary>
        [Description(@"Accel EDA/P-CAD/Tango")]
        ACCEL_EDA,

        /// <summary>
        /// Tango DOS PCB
        /// </summary>
        [Description(@"Tango DOS PCB")]
        TANGO_PCB,

        /// <summary>
        /// P-CAD PDIF
        /// </summary>
        [Description(@"P-CAD PDIF")]
        PDIF,

        /// <summary>
        /// Cadence Allegro
        /// </summary>
        [Description(@"Cadence Allegro")]
        ALLEGRO,

        /// <summary>
        /// Cadence Allegro (Zaldazo Script)
        /// </summary>
        [Description(@"Cadence Allegro (Zaldazo Script)")]
        ALLEGRO_SCRIPT,

        /// <summary>
        /// Protel 98/99/2000 ASCII PCB File (v3.0)
        /// </summary>
        [Description(@"Protel 98/99/2000 ASCII PCB File (v3.0)")]
        PROTEL,

        /// <summary>
        /// OrCAD GENCAD File
        /// </summary>
        [Description(@"OrCAD GENCAD File")]
        ORCAD,

        /// <summary>
        /// SCI-Cards Neutral File (.cii)
        /// </summary>
        [Description(@"SCI-Cards Neutral File (.cii)")]
        SCICARDS,

        /// <summary>
        /// IPC-D-356 File
        /// </summary>
        [Description(@"IPC-D-356 File")]
        IPCD356,

        /// <summary>
        /// MYDATA Automation PCB/Mount File
        /// </summary>
        [Description(@"MYDATA Automation PCB/Mount File")]
        MYDATA,

        /// <summary>
        /// UniCAM(R) Project
        /// </summary>
        [Description(@"UniCAM(R) Project")]
        UNICAM,

        /// <summary>
        /// Gerber RS-274X File
        /// </summary>
        [Description(@"Gerber RS-274X File")]
        Gerber274x,

        /// <summary>
        /// Gerber RS-274D File
        /// </summary>
        [Description(@"Gerber RS-274D File")]
        Gerber274d,

        /// <summary>
        /// X/Y Centroid
        /// </summary>
        [Description(@"X/Y Centroid")]
        Centroid,

        /// <summary>
        /// None
        /// </summary>
        [Description(@"None")]
        None,

        /// <summary>
        /// Gerber Aperture File
        /// </summary>
        [Description(@"Gerber Aperture File")]
        ApertureFile,

        /// <summary>
        /// BOM File
        /// </summary>
        [Description(@"BOM File")]
        BOMFile,

        /// <summary>
        /// IPC 2581
        /// </summary>
        [Description(@"IPC 2581")]
        IPC2581,

        /// <summary>
        /// CircuitCAM CPF File
        /// </summary>
        [Description(@"CircuitCAM CPF File")]
        CPF,

        /// <summary>
        /// Mentor Graphics Geometry
        /// </summary>
        [Description(@"Mentor Graphics Geometry")]
        MENTOR_GEOMETRY,

        /// <summary>
        /// Mentor Graphics WireList
        /// </summary>
        [Description(@"Mentor Graphics WireList")]
        MENTOR_WRI,
    }
}
