/*
 * Shows a Crystal Reports file in a viewer control. On the first request, or on a postback with
 * nothing in session, the page loads the report named by the ReportName and GUID query values,
 * stores it in session and binds it to the viewer. Later postbacks rebind the stored document.
 * Errors are logged and shown in a label.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using Microsoft.Web.Administration;
using System.Web.SessionState;

public partial class viewBrowseReport : System.Web.UI.Page, IRequiresSessionState
{
        protected Label lblMessage;
        protected CrystalDecisions.Web.CrystalReportViewer CRReport;

        public viewBrowseReport()
        {
            Init += viewBrowseReport_Init;
            Unload += viewBrowseReport_Unload;
        }

        /// <summary>
        /// Prefers a per-GUID copy and otherwise uses the shared folder: for GUID 5 and "Sales.rpt"
        /// it checks 102\Reports\5\Sales.rpt, else returns 102\Reports\Sales.rpt, both mapped
        /// relative to the current request. The fallback path is returned even if that file does
        /// not exist.
        /// </summary>
        public static string ReportCall(string strReportName, int intGUID)
        {
            string functionReturnValue = null;
            System.Web.HttpServerUtility Obj = System.Web.HttpContext.Current.Server;
            string finalPath = null;
            string rootPath = null;

            rootPath = Obj.MapPath("102\\Reports\\" + intGUID + "\\" + strReportName);
            if (System.IO.File.Exists(rootPath))
            {
                finalPath = rootPath;
            }
            else
            {
                finalPath = Obj.MapPath("102\\Reports\\" + strReportName);
            }
            functionReturnValue = finalPath;
            return functionReturnValue;
        }


        /// <summary>
        /// Runs in Init, before Load and postback event handling, so the viewer already has its
        /// source when those run.
        /// </summary>
        private void viewBrowseReport_Init(object sender, System.EventArgs e)
        {
            ViewState["Querystring"] = Request.QueryString;
            lblMessage.Visible = false;
            try
            {
                if (!IsPostBack)
                {
                    DisplayReport();
                }
                else if (Session["AccountReportDocument"] != null)
                {
                    // Reuses the document loaded earlier in this session instead of reading the
                    // file again.
                    CrystalDecisions.CrystalReports.Engine.ReportDocument SRC = (CrystalDecisions.CrystalReports.Engine.ReportDocument)Session["AccountReportDocument"];
                    ShowReport(SRC);
                }
                else
                {
                    DisplayReport();
                }
            }
            catch (Exception excp)
            {
                Logger Obj = new Logger();
                Obj.WriteToFile("Report Exception : " + excp.ToString());
                // Messages are matched by substring: a load failure shows a wait notice and calls
                // Recycle on an AppPool, and an HRESULT invalid-index error gets a fixed format
                // message.
                if (excp.Message.Trim().Contains("Load report"))
                {
                    lblMessage.Text = "Please wait...";
                    lblMessage.Visible = true;
                    AppPool RecycleObj = new AppPool();
                    RecycleObj.Recycle();
                }
                else if (excp.Message.Trim().Contains("Invalid index. (Exception from HRESULT:"))
                {
                    lblMessage.Text = "Incorrect/Unsupported Report Format Found.";
                    lblMessage.Visible = true;
                }
                else
                {
                    lblMessage.Text = excp.Message;
                    lblMessage.Visible = true;
                }
            }
        }

        private void DisplayReport()
        {
            ReportDocument SRC = new ReportDocument();
            // A missing GUID converts to 0; a non-numeric one throws and is handled by the Init
            // catch block.
            SRC.Load(ReportCall(Request.QueryString["ReportName"], Convert.ToInt32(Request.QueryString["GUID"])));
            Session["AccountReportDocument"] = SRC;
            ShowReport(SRC);
        }

        private void ShowReport(ReportDocument SRC)
        {
            CRReport.ReportSource = SRC;
        }

        protected void Page_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// If no pool has the configured name, nothing happens; a stopped pool is started and any
        /// other state is recycled.
        /// </summary>
        public static void RecycleAppPool()
        {
            ApplicationPool ObjAP;
            using ServerManager SM = new ServerManager();
            ObjAP = SM.ApplicationPools[ConfigurationManager.AppSettings["ReportingApplicationPool"]];
            if (ObjAP != null)
            {
                if (ObjAP.State == ObjectState.Stopped)
                {
                    ObjAP.Start();
                }
                else
                {
                    ObjAP.Recycle();
                }
            }
        }
        protected void viewBrowseReport_Unload(object sender, EventArgs e)
        {
            // Only the viewer is disposed here; the ReportDocument kept in session stays alive.
            CRReport.Dispose();
            GC.Collect();
        }
}
