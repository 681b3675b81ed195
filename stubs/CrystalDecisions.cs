// Stand-in for the Crystal Reports engine and web viewer: no registry serves them and they run on
// Windows only. Load checks the layout's signature; the viewer shows the loaded layout's path.
using System.Linq;

namespace CrystalDecisions.Shared
{
}

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument
    {
        public string FileName;

        public void Load(string strFileName)
        {
            if (!System.IO.File.Exists(strFileName))
            {
                throw new System.Exception("Load report failed.");
            }
            // .rpt layouts are OLE compound files
            byte[] Signature = { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 };
            if (!System.IO.File.ReadAllBytes(strFileName).Take(8).SequenceEqual(Signature))
            {
                throw new System.Exception("Invalid index. (Exception from HRESULT: 0x8002000B (DISP_E_BADINDEX))");
            }
            FileName = strFileName;
        }
    }
}

namespace CrystalDecisions.Web
{
    public class CrystalReportViewer : System.Web.UI.Control
    {
        public CrystalDecisions.CrystalReports.Engine.ReportDocument ReportSource;

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            if (ReportSource != null)
            {
                writer.WriteEncodedText(ReportSource.FileName);
            }
        }
    }
}
